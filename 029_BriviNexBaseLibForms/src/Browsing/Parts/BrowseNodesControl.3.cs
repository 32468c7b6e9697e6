/*
 * A user control that browses a hierarchy of nodes in a tree view, a list view and a list of
 * selected nodes. Callers start it with Start, which activates it at once or waits for the handle
 * to be created, and halt it with Stop. ResetForm rebuilds its state in numbered phases that can
 * return early and be re-entered at a later phase, with a callback point and line Guids carrying
 * the progress between calls. Events are stored in the component's Events list under keys, and
 * Reset/ShouldSerialize pairs tell the designer which property values differ from their initial
 * ones.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Security;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Browsing.Design;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Common.Design;
using BriviNex.BaseLib.SecurityCritical;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.InternalTools;

#endregion


namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// The control joins the node tree view, node list view and selected-nodes list view with the
    /// error, status and presentation-host roles of the interfaces it implements; the _isActive
    /// flag gates the reset work, and _cacheRoot is the root of the cached node hierarchy.
    /// </summary>
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]

    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxItem(false)]
    [Annotations.Designable]
    internal class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl,
        IBrowseErrorsProducer, IBrowsePresentationHost
    {
        #region Properties

        /// <summary>
        /// A preset over eight individual settings: the getter reports which preset the current
        /// flags match, and the setter writes all eight flags at once; it is hidden from designer
        /// serialization, so the eight underlying properties are the values that get persisted.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [Description("Allow set style of control.")]
        public BrowseNodesControlDesignStyle DesignStyle
        {
            get
            {
                // The checks run in order and the first full match wins; when all eight flags are
                // true (or null for RememberValuesAfterInactivated), the first block returns
                // OnlyOne.
                if ((SetFormIconByBrowsePresentation == true) &&
                    (SetFormTitleByBrowsePresentation == true) &&
                    (LinkCancelButtonToForm == true) &&
                    (ShowButtons == true) &&
                    (HookFormClosing == true) &&
                    (RememberValuesAfterInactivated == null) &&
                    (AutoStart == true) &&
                    (StartAfterShowAndStopAfterClosing == true))
                {
                    return BrowseNodesControlDesignStyle.OnlyOne;
                }

                if ((SetFormIconByBrowsePresentation == true) &&
                    (SetFormTitleByBrowsePresentation == true) &&
                    (LinkCancelButtonToForm == true) &&
                    (ShowButtons == true) &&
                    (HookFormClosing == true) &&
                    (RememberValuesAfterInactivated == null) &&
                    (AutoStart == true) &&
                    (StartAfterShowAndStopAfterClosing == true))
                {
                    return BrowseNodesControlDesignStyle.Single;
                }

                if ((SetFormIconByBrowsePresentation == true) &&
                    (SetFormTitleByBrowsePresentation == true) &&
                    (LinkCancelButtonToForm == true) &&
                    (ShowButtons == true) &&
                    (HookFormClosing == true) &&
                    (RememberValuesAfterInactivated == null) &&
                    (AutoStart == true) &&
                    (StartAfterShowAndStopAfterClosing == true))
                {
                    return BrowseNodesControlDesignStyle.Master;
                }

                // This combination differs from the earlier ones only in LinkCancelButtonToForm
                // and ShowButtons being false, which gives the Slave preset.
                if ((SetFormIconByBrowsePresentation == true) &&
                    (SetFormTitleByBrowsePresentation == true) &&
                    (LinkCancelButtonToForm == false) &&
                    (ShowButtons == false) &&
                    (HookFormClosing == true) &&
                    (RememberValuesAfterInactivated == null) &&
                    (AutoStart == true) &&
                    (StartAfterShowAndStopAfterClosing == true))
                {
                    return BrowseNodesControlDesignStyle.Slave;
                }

                // Any mix of flags not matched above, for example ShowButtons false with
                // LinkCancelButtonToForm true, is reported as Customized.
                return BrowseNodesControlDesignStyle.Customized;
            }
            // Only the four named presets are written; any other value, Customized included,
            // matches no case and leaves every flag as it was, without throwing.
            set
            {
                // Allow to set only well-known values
                switch (value)
                {
                    // Special values
                    case BrowseNodesControlDesignStyle.OnlyOne:
                        // Each case sets all eight flags, so applying a preset fully overwrites
                        // earlier individual changes to them.
                        SetFormIconByBrowsePresentation = true;
                        SetFormTitleByBrowsePresentation = true;
                        LinkCancelButtonToForm = true;
                        ShowButtons = true;
                        HookFormClosing = true;
                        RememberValuesAfterInactivated = null;
                        AutoStart = true;
                        StartAfterShowAndStopAfterClosing = true;
                        return;

                    case BrowseNodesControlDesignStyle.Single:
                        SetFormIconByBrowsePresentation = true;
                        SetFormTitleByBrowsePresentation = true;
                        LinkCancelButtonToForm = true;
                        ShowButtons = true;
                        HookFormClosing = true;
                        RememberValuesAfterInactivated = null;
                        AutoStart = true;
                        StartAfterShowAndStopAfterClosing = true;
                        return;

                    case BrowseNodesControlDesignStyle.Master:
                        SetFormIconByBrowsePresentation = true;
                        SetFormTitleByBrowsePresentation = true;
                        LinkCancelButtonToForm = true;
                        ShowButtons = true;
                        HookFormClosing = true;
                        RememberValuesAfterInactivated = null;
                        AutoStart = true;
                        StartAfterShowAndStopAfterClosing = true;
                        return;

                    // Slave turns off the buttons and the cancel-button link but keeps the
                    // form-closing hook, icon and title handling, and automatic start.
                    case BrowseNodesControlDesignStyle.Slave:
                        SetFormIconByBrowsePresentation = true;
                        SetFormTitleByBrowsePresentation = true;
                        LinkCancelButtonToForm = false;
                        ShowButtons = false;
                        HookFormClosing = true;
                        RememberValuesAfterInactivated = null;
                        AutoStart = true;
                        StartAfterShowAndStopAfterClosing = true;
                        return;
                }
            }
        }



        /// <summary>
        /// The view of the node list view; reads go straight to the control, while writes are first
        /// checked against the per-view permissions in _options.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Description("Indicates how nodes are displayed in the list view.")]
        [ResetPropertyUsingDefaultValue(false)]
        [DefaultValue(View.Details)]
        public View NodesListViewView
        {
            get { return nodesListView.View; }
            set
            {
                // Allow to set only well-known values
                bool allowed = false;
                // Each known View value maps to one permission flag in _options; a value outside
                // the five cases leaves allowed false.
                switch (value)
                {
                    case View.Details:
                        allowed = _options.ListAllowViewDetails;
                        break;
                    case View.LargeIcon:
                        allowed = _options.ListAllowViewLargeIcon;
                        break;
                    case View.List:
                        allowed = _options.ListAllowViewList;
                        break;
                    case View.Tile:
                        allowed = _options.ListAllowViewTile;
                        break;
                    case View.SmallIcon:
                        allowed = _options.ListAllowViewSmallIcon;
                        break;
                }
                // The view is changed only when permitted; for example, setting View.Tile while
                // _options.ListAllowViewTile is false throws and leaves the current view in place.
                if (allowed)
                {
                    nodesListView.SetView(value);
                }
                else
                {
                    // A forbidden or unknown view raises InvalidOperationException with no
                    // message, so designer or code assignments fail loudly rather than being
                    // ignored.
                    throw new InvalidOperationException();
                }
            }
        }


        /// <summary>
        /// Same rules as NodesListViewView, but applied to the selected-nodes list view with the
        /// SelectedList* permissions in _options.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Description("Indicates how nodes are displayed in the selected list view.")]
        [ResetPropertyUsingDefaultValue(false)]
        [DefaultValue(View.Details)]
        public View SelectedNodesListViewView
        {
            get { return selectedNodesListView.View; }
            set
            {
                // Allow to set only well-known values
                bool allowed = false;
                switch (value)
                {
                    case View.Details:
                        allowed = _options.SelectedListAllowViewDetails;
                        break;
                    case View.LargeIcon:
                        allowed = _options.SelectedListAllowViewLargeIcon;
                        break;
                    case View.List:
                        allowed = _options.SelectedListAllowViewList;
                        break;
                    case View.Tile:
                        allowed = _options.SelectedListAllowViewTile;
                        break;
                    case View.SmallIcon:
                        allowed = _options.SelectedListAllowViewSmallIcon;
                        break;
                }
                // As with the node list, an unpermitted or unknown View value throws and the
                // selected list keeps its current view.
                if (allowed)
                {
                    selectedNodesListView.SetView(value);
                }
                else
                {
                    throw new InvalidOperationException();
                }
            }
        }

        #endregion


        #region Events

        /// <summary>
        /// Handlers are kept in the Events list under OkingKey; per the description, they are used
        /// only when HookFormClosing is set.
        /// </summary>
        [Description("Occurs after click on OK button. Allows validation selected nodes before the form is closed. "+
            "HookFormClosing property must be set.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_HookFormClosing")]
        public event EventHandler<BrowseValidationEventArgs> Oking
        {
            add { Events.AddHandler(OkingKey, value); }
            remove { Events.RemoveHandler(OkingKey, value); }
        }
        
        #endregion








        #region Private methods

        /// <summary>
        /// Runs the reset phases from callBackPoint onward: 0 or below runs all phases, 2 skips
        /// phases 0 and 1, 3 runs only phase 3, and a value above 3 does nothing; a phase that
        /// returns true stops the sequence.
        /// </summary>
        private void ResetForm(BrowseNodesResetFormOptions resetFormOptions, int callBackPoint, Guid resetLineGuid)
        {
            // An inactive control performs no reset at all, whichever phase was requested.
            if (!_isActive)
            {
                return;
            }

            // DoCallBack
            if (callBackPoint <= 0)
            {
                // Phase 0 always returns false, so control falls through to phase 1 in the same
                // call.
                if (ResetFormPhase0(resetFormOptions))
                {
                    return;
                }
            }

            // DoCallBack
            if (callBackPoint <= 1)
            {
                // Phase 1 always returns true after starting a browse, so a call starting at 0 or
                // 1 ends here and phase 2 runs only on a later call with callBackPoint 2.
                if (ResetFormPhase1(resetFormOptions, resetLineGuid))
                {
                    return;
                }
            }

            // DoCallBack
            if (callBackPoint <= 2)
            {
                // Phase 2 returns true only when it began setting the current path (resuming later
                // at point 3); otherwise phase 3 follows immediately.
                if (ResetFormPhase2(resetFormOptions, resetLineGuid))
                {
                    return;
                }
            }

            // DoCallBack
            if (callBackPoint <= 3)
            {
                // The last phase; nothing follows it, so the method returns unconditionally.
                ResetFormPhase3(resetFormOptions);
                return;
            }
        }

        /// <summary>
        /// Suppresses current-path events, moves focus, optionally clears every view, and forgets
        /// the selected node id; it never stops the sequence.
        /// </summary>
        private bool ResetFormPhase0(BrowseNodesResetFormOptions resetFormOptions)
        {
            // Current-path events stay off from here until phase 1 has rebuilt the cache, so
            // clearing the views raises none.
            _raiseCurrentPathEvent = false;
            // Focus moves to the cancel button before the views are cleared, so no view being
            // emptied holds the focus.
            cancelButton.Select();
            // Only with ClearCache are the tree, the lists, the marker manager and the cached
            // selected tree node discarded; without it their contents stay.
            if ((resetFormOptions & BrowseNodesResetFormOptions.ClearCache) == BrowseNodesResetFormOptions.ClearCache)
            {
                nodesTreeView.Nodes.Clear();
                _selectedTreeNode = null;
                nodesListView.Clear();
                _markerManager.Reset();
                selectedNodesListView.Clear();
            }
            // Focus goes to the first view that shows any node kinds, in this order: tree, node
            // list, selected list; the selected list is the fallback when neither the tree nor the
            // list shows anything.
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
            _selectedNodeId = null;
            return false;
        }


        /// <summary>
        /// Clears the status, optionally the errors and the cached filters and path, then registers
        /// the callback and starts browsing from the root; it always returns true.
        /// </summary>
        private bool ResetFormPhase1(BrowseNodesResetFormOptions resetFormOptions, Guid resetLineGuid)
        {
            // Both the actual status and the status being displayed are reset, and their link is
            // cleared before the status text is refreshed, so the text shows the empty state.
            _status = BrowseNodesControlStatus.None;
            _statusToDisplay = BrowseNodesControlStatus.None;
            _statusLink.Clear();
            UpdateStatusText();
            if ((resetFormOptions & BrowseNodesResetFormOptions.ClearErrorMessages) ==
                BrowseNodesResetFormOptions.ClearErrorMessages)
            {
                ResetExceptions();
            }
            // ClearCache resets both slots of the per-filter arrays and replaces _cacheRoot with a
            // new empty branch root, so every cached child is dropped together with the old root
            // object.
            if ((resetFormOptions & BrowseNodesResetFormOptions.ClearCache) == BrowseNodesResetFormOptions.ClearCache)
            {
                _filterPropertyChanged[0] = false;
                _filterPropertyChanged[1] = false;
                _filterTreeNode[0] = null;
                _filterTreeNode[1] = null;
                // The event path becomes empty and is marked partial, so it does not count as a
                // complete current path until one is set again.
                _eventCurrentPath = Enumerable.Empty<object>();
                _eventCurrentPathPartially = true;
                _cacheRoot = new BrowseNodeWithParent
                {
                    IsCacheRoot = true,
                    Kinds = BrowseNodeKinds.Branch
                };
            }
            // Current-path events are enabled again now that the cache state is consistent.
            _raiseCurrentPathEvent = true;
            if ((resetFormOptions & BrowseNodesResetFormOptions.CollapseBranches) ==
                BrowseNodesResetFormOptions.CollapseBranches)
            {
                nodesTreeView.CollapseAll();
            }
            // The callback is attached to the cache root before browsing starts; its parameters
            // carry resume point 2, the activity Guid and this reset's line Guid.
            _cacheRoot.SetCallBack(BrowseNodeKinds.All,
                Call,
                new ResetFormCallBackParameters(resetFormOptions, 2, _isActiveGuid, resetLineGuid));
            // Browses the children of the root (null parent) for all node kinds; ResetForm returns
            // right after this because phase 1 reports true.
            BrowseChildrenFrom(null, BrowseNodeKinds.All, false, true, BrowseNodeKinds.All, true, false);
            return true;
        }

        /// <summary>
        /// Copies the current activity into each feature's own flag before that feature's optional
        /// step, then applies predefined filters, manually added nodes and the current path
        /// according to the option bits.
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
            // The terminal node place is snapshotted here, before the current path is set.
            _resetTerminalNodePlace = _terminalNodePlace;
            _isActiveForCurrentPath = _isActive;
            // Setting the current path gets resume point 3 and a new line Guid for the
            // SettingCurrentPath status; phase 2 then returns true so phase 3 does not run in this
            // call.
            if ((resetFormOptions & BrowseNodesResetFormOptions.SetCurrentPath) ==
                BrowseNodesResetFormOptions.SetCurrentPath)
            {
                SetNewCurrentPath(true,
                    new ResetFormCallBackParameters(resetFormOptions, 3, _isActiveGuid, resetLineGuid),
                    GenerateNewLineGuid(ref _setCurrentPathLineGuid, BrowseNodesControlStatus.SettingCurrentPath));
                return true;
            }
            // Without SetCurrentPath there is nothing asynchronous to wait for, so false lets
            // ResetForm go straight on to phase 3.
            return false;
        }
        #endregion
        #region Public methods
        /// <summary>
        /// Activates at once when the window handle exists; otherwise the request is recorded and
        /// activation is deferred until the handle is created.
        /// </summary>
        public void Start()
        {
            if (IsHandleCreated)
            {
                IsActive = true;
            }
            else
            {
                _startAfterCreateHandle = true;
            }
        }
        /// <summary>
        /// Deactivates unconditionally, whether or not the handle exists; a deferred start is not
        /// cleared here.
        /// </summary>
        public void Stop()
        {
            IsActive = false;
        }
        #endregion







        #region BrowseErrorsEvent event

        /// <summary>
        /// Handlers are kept in the Events list under BrowseErrorsEventKey.
        /// </summary>
        [Description("Event raised when there are any browse errors.")]
        public event EventHandler<BrowseErrorsEventArgs> BrowseErrorsEvent
        {
            add { Events.AddHandler(BrowseErrorsEventKey, value); }
            remove { Events.RemoveHandler(BrowseErrorsEventKey, value); }
        }

        /// <summary>
        /// Requires non-null event arguments.
        /// </summary>
        private void OnBrowseErrorsEvent([NotNull] BrowseErrorsEventArgs e)
        {
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        #endregion


        #region SelectedNodePathsChanged event

        [Description("Event raised when the value of the SelectedNodePaths property is changed on this control.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SelectedNodePaths")]
        public event EventHandler<EventArgs> SelectedNodePathsChanged
        {
            add { Events.AddHandler(SelectedNodePathsChangedKey, value); }
            remove { Events.RemoveHandler(SelectedNodePathsChangedKey, value); }
        }

        /// <summary>
        /// Reads the handler from the Events list at call time; with no subscribers the
        /// null-conditional call does nothing.
        /// </summary>
        private void OnSelectedNodePathsChanged()
        {
            // Implicit event handler
            ((EventHandler<EventArgs>)Events[SelectedNodePathsChangedKey])?.Invoke(this, EventArgs.Empty);
        }

        #endregion


        #region InformationNodePathChanged event

        [Description("Event raised when the information node is changed on this control.")]
        public event EventHandler<BrowseNodePathEventArgs> InformationNodePathChanged
        {
            add { Events.AddHandler(InformationNodePathChangedKey, value); }
            remove { Events.RemoveHandler(InformationNodePathChangedKey, value); }
        }

        /// <summary>
        /// Returns the control's active child, which is null when no child has focus.
        /// </summary>
        [CanBeNull]
        private Control GetActiveControl()
        {
            return ActiveControl;
        }

        private void OnInformationNodePathChanged([NotNull] BrowseNodePathEventArgs e)
        {
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        #endregion


        #region CurrentPathChanged event

        [Description("Event raised when the value of the CurrentPath property is changed on this control.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_CurrentPath")]
        public event EventHandler<BrowseCurrentPathEventArgs> CurrentPathChanged
        {
            add { Events.AddHandler(CurrentPathChangedKey, value); }
            remove { Events.RemoveHandler(CurrentPathChangedKey, value); }
        }

        private void OnCurrentPathChanged([NotNull] BrowseCurrentPathEventArgs e)
        {
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        #endregion


        #region DoubleClickOnSelectableNodeInTree event

        [Description("Occurs when the selectable node in tree is double-clicked.")]
        public event EventHandler<BrowseNodePathEventArgs> DoubleClickOnSelectableNodeInTree
        {
            add { Events.AddHandler(DoubleClickOnSelectableNodeInTreeKey, value); }
            remove { Events.RemoveHandler(DoubleClickOnSelectableNodeInTreeKey, value); }
        }

        private void OnDoubleClickOnSelectableNodeInTree([NotNull] BrowseNodePathEventArgs e)
        {
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        #endregion


        #region DoubleClickOnSelectableNodeInList event

        [Description("Occurs when the selectable node in list is double-clicked.")]
        public event EventHandler<BrowseNodePathEventArgs> DoubleClickOnSelectableNodeInList
        {
            add { Events.AddHandler(DoubleClickOnSelectableNodeInListKey, value); }
            remove { Events.RemoveHandler(DoubleClickOnSelectableNodeInListKey, value); }
        }

        private void OnDoubleClickOnSelectableNodeInList([NotNull] BrowseNodePathEventArgs e)
        {
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        #endregion


        #region IsActiveChanged event

        [Description("Event raised when the value of the IsActive property is changed on this control.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_IsActive")]
        public event EventHandler<EventArgs> IsActiveChanged
        {
            add { Events.AddHandler(IsActiveChangedKey, value); }
            remove { Events.RemoveHandler(IsActiveChangedKey, value); }
        }

        /// <summary>
        /// Raises IsActiveChanged with empty arguments; with no subscribers nothing happens.
        /// </summary>
        private void OnIsActiveChanged()
        {
            // Implicit event handler
            ((EventHandler<EventArgs>)Events[IsActiveChangedKey])?.Invoke(this, EventArgs.Empty);
        }

        #endregion


        #region MinimumSizeChanged event

        [Description(
            "Event raised when the value of the MinimumSize property is changed after redesign of controls on this control."
            )]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_MinimumSize")]
        public event EventHandler<EventArgs> MinimumSizeChanged
        {
            add { Events.AddHandler(MinimumSizeChangedKey, value); }
            remove { Events.RemoveHandler(MinimumSizeChangedKey, value); }
        }

        /// <summary>
        /// Raises MinimumSizeChanged with empty arguments for any handlers registered under
        /// MinimumSizeChangedKey.
        /// </summary>
        private void OnMinimumSizeChanged()
        {
            // Implicit event handler
            ((EventHandler<EventArgs>)Events[MinimumSizeChangedKey])?.Invoke(this, EventArgs.Empty);
        }

        #endregion


        #region Cached groups methods / properties


        // Generates a new line Guid and resets the given status
        private Guid GenerateNewLineGuid(ref Guid lineGuid, BrowseNodesControlStatus statusPropertyToReset)
        {
            // The cache root writes the new Guid into lineGuid by reference; the given status is
            // then reset, and the updated value is returned so the caller can both store it and
            // pass it on.
            _cacheRoot.GenerateNewLineGuid(ref lineGuid);
            ResetStatusI(statusPropertyToReset);
            return lineGuid;
        }

        private Guid GenerateNewLineGuid([NotNull] ICollection<Guid> lineGuids)
        {
            // Throws when the collection is null.
            ContractUtils.RequiresNotNull(lineGuids, nameof(lineGuids));

            var lineGuid = default(Guid);
            return lineGuid;
        }


        /// <summary>
        /// Throws when the list is null.
        /// </summary>
        private void ResetLineGuids([NotNull] List<Guid> lineGuids, BrowseNodesControlStatus statusPropertyToReset)
        {
            ContractUtils.RequiresNotNull(lineGuids, nameof(lineGuids));
        }

        #endregion


        #region Manually added nodes

        /// <summary>
        /// Wraps the single path in a one-element array and adds it as a manually added node, with
        /// a line Guid taken from the manually added line Guid collection and -1 as the final
        /// argument.
        /// </summary>
        public void AddManualNode(IEnumerable<object> nodePath, bool select)
        {
            AddNodePaths(new IEnumerable<object>[] {nodePath}, AddNodeVariety.ManuallyAdded, null,
                GenerateNewLineGuid(_addManuallyAddedNodeLineGuids), -1);
        }

        #endregion


        #region Refresh


        /// <summary>
        /// Walks the path one id at a time, searching for each branch under the node found for the
        /// previous id, starting from the top level; the node is refreshed only when every id
        /// resolves to a node still attached to a tree.
        /// </summary>
        public void RefreshNode(IEnumerable<object> nodePath, bool onlyIfNeeded)
        {
            TreeNode treeNode = null;
            // The path is turned into an array first, so it is enumerated just once; an empty path
            // leaves treeNode null and nothing is refreshed.
            foreach (var nodeId in nodePath.ToArray())
            {
                treeNode = FindTreeNodeByNode(treeNode, nodeId, BrowseNodeKinds.Branch, false);
                if (treeNode == null)
                {
                    break;
                }
                // A node found but no longer attached to a tree view is treated as not found,
                // which cancels the refresh.
                if (treeNode.TreeView == null)
                {
                    treeNode = null;
                    break;
                }
            }
            if (treeNode != null)
            {
                RefreshTreeNode(treeNode, true);
            }
        }

        #endregion


        #region ContextMenuStrip designer handling

        /// <summary>
        /// Found by the Windows Forms designer by name: Reset restores the context menu strip
        /// captured at construction.
        /// </summary>
        protected void ResetContextMenuStrip()
        {
            ContextMenuStrip = _initialContextMenuStrip;
        }

        /// <summary>
        /// The strip is serialized only when it differs from the initial one; Equals also covers
        /// the case where both are null.
        /// </summary>
        protected bool ShouldSerializeContextMenuStrip()
        {
            return !Equals(ContextMenuStrip, _initialContextMenuStrip);
        }

        #endregion


        #region Size designer handling

        /// <summary>
        /// Designer reset: restores the size captured as _initialSize.
        /// </summary>
        protected void ResetSize()
        {
            Size = _initialSize;
        }

        /// <summary>
        /// Size is written by the designer only when it differs from the initial size, so an
        /// untouched control adds no Size line.
        /// </summary>
        protected bool ShouldSerializeSize()
        {
            return Size != _initialSize;
        }

        #endregion
        #region Event handlers

        /// <summary>
        /// Requires a non-null sender and non-null event arguments.
        /// </summary>
        private void ParentForm_VisibleChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }
        
        private void ParentForm_FormClosed([NotNull] object sender, [NotNull] FormClosedEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }




        private void BrowseNodesControl_HandleCreated([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        private void BrowseNodesControl_HandleDestroyed([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        private void addButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        /// <summary>
        /// Requires a non-null button.
        /// </summary>
        private void AddButtonClickI([NotNull] Control button)
        {
            ContractUtils.RequiresNotNull(button, nameof(button));
        }

        private void addSubtreeButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        private void addNewNodeToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        private void branchesFilterPropertyGrid_Enter([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        private void branchesFilterPropertyGrid_Leave([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        private void branchesFilterPropertyGrid_PropertyValueChanged([NotNull] object s,
            [NotNull] PropertyValueChangedEventArgs e)
        {
            ContractUtils.RequiresNotNull(s, nameof(s));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        [SecuritySafeCritical]
        private void branchesFilterPropertyGrid_SelectedObjectsChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        private void BrowseNodesForm_FormClosing([NotNull] object sender, [NotNull] FormClosingEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        private void leavesFilterPropertyGrid_PropertyValueChanged([NotNull] object s,
            [NotNull] PropertyValueChangedEventArgs e)
        {
            ContractUtils.RequiresNotNull(s, nameof(s));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        private void nodeIdentificationTextBox_TextChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }





        private void nodesTreeView_AfterCollapse([NotNull] object sender, [NotNull] TreeViewEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        private void nodesTreeView_AfterExpand([NotNull] object sender, [NotNull] TreeViewEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        /// <summary>
        /// Requires a non-null parent and type; the current body sets notUsed to false and returns
        /// null.
        /// </summary>
        [CanBeNull]
        private BrowseNodeWithParent CreateNodeBeforeEditLabel([NotNull] BrowseNodeWithParent parent, [NotNull] Type type,
            out bool notUsed)
        {
            ContractUtils.RequiresNotNull(parent, nameof(parent));
            ContractUtils.RequiresNotNull(type, nameof(type));

            notUsed = false;
            return default(BrowseNodeWithParent);
        }

        /// <summary>
        /// Only the name must be non-null; the parent tree node, the tree node and the node with
        /// its parent may each be null.
        /// </summary>
        [CanBeNull]
        private BrowseNodeWithParent CreateNodeAfterEditLabel([CanBeNull] TreeNode parentTreeNode,
            [CanBeNull] TreeNode treeNode, [CanBeNull] BrowseNodeWithParent nodeWithParent, [NotNull] string name)
        {
            ContractUtils.RequiresNotNull(name, nameof(name));

            return default(BrowseNodeWithParent);
        }


        private void viewsButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        #endregion
    }
}
