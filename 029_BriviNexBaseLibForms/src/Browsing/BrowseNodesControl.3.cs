/*
 * Defines part of a WinForms user control for browsing a node hierarchy through a tree view, a
 * nodes list view and a selected-nodes list view. DesignStyle bundles eight behaviour settings
 * into named presets. It reads them back by matching the current combination. The two view-mode
 * properties accept only the modes that flags in _options allow. ResetForm runs a reset in
 * numbered phases that can stop after handing the cache root a callback, then resume later from a
 * given phase. The phases share the cache root, the status fields and line Guids with the rest of
 * the class. Start and Stop toggle IsActive, and every public event keeps its handlers in the
 * inherited Events list under its own key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Enables user to browse nodes.
    /// </summary>
    [ComVisible(false)]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [ToolboxItem(false)]
    [Annotations.Designable]
    public partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl,
        IBrowseErrorsProducer
    {
        #region Public properties

        /// <summary>
        /// Property value getter and setter
        /// </summary>
        /// <returns>
        /// Current or new property value
        /// </returns>
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Allow set style of control.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public BrowseNodesControlDesignStyle DesignStyle
        {
            // Tests the known combinations in a fixed order and returns the first that matches. A
            // combination that matches none of them reads back as Customized. For example, turning
            // ShowButtons off while LinkCancelButtonToForm stays on fails the first three checks
            // because they need ShowButtons, and fails the Slave check because it needs
            // LinkCancelButtonToForm off, so the result is Customized.
            get
            {
                // Every tested combination requires RememberValuesAfterInactivated to be null, so
                // any non-null value makes the getter fall through to Customized whatever the
                // other seven settings are.
                if 
                    (
                    (SetFormIconByBrowsePresentation
                    && SetFormTitleByBrowsePresentation
                    && LinkCancelButtonToForm
                    && ShowButtons
                    && HookFormClosing)

                    &&

                    ((RememberValuesAfterInactivated == null)
                    && AutoStart
                    && StartAfterShowAndStopAfterClosing))
                    
                    {
                    return BrowseNodesControlDesignStyle.OnlyOne;
                    }

                if 
                    (
                    (SetFormIconByBrowsePresentation
                    && SetFormTitleByBrowsePresentation
                    && LinkCancelButtonToForm
                    && ShowButtons
                    && HookFormClosing)

                    &&

                    ((RememberValuesAfterInactivated == null)
                    && AutoStart
                    && StartAfterShowAndStopAfterClosing)
                    )
                {
                    return BrowseNodesControlDesignStyle.Single;
                }
                if
                    (
                    (SetFormIconByBrowsePresentation
                    && SetFormTitleByBrowsePresentation
                    && LinkCancelButtonToForm
                    && ShowButtons
                    && HookFormClosing)

                    &&

                    ((RememberValuesAfterInactivated == null)
                    && AutoStart
                    && StartAfterShowAndStopAfterClosing)
                    )
                {
                    return BrowseNodesControlDesignStyle.Master;
                }

                // This check requires LinkCancelButtonToForm and ShowButtons to be false, with the
                // other six settings as in the earlier checks.
                if
                (
                (SetFormIconByBrowsePresentation
                && SetFormTitleByBrowsePresentation
                && !LinkCancelButtonToForm
                && !ShowButtons
                && HookFormClosing)

                &&

                ((RememberValuesAfterInactivated == null)
                && AutoStart
                && StartAfterShowAndStopAfterClosing)
                )
                {
                    return BrowseNodesControlDesignStyle.Slave;
                }

                // Reached whenever none of the tested combinations holds, so any hand-made mix of
                // the eight settings reads back as Customized.
                return BrowseNodesControlDesignStyle.Customized;
            }
            // Assigns all eight settings for each value that has a case. A value with no case,
            // such as Customized, matches nothing, so setting it leaves every current setting
            // unchanged.
            set
            {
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
                    // Slave is the one preset that turns off ShowButtons and
                    // LinkCancelButtonToForm; its other six settings match the remaining presets.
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
        /// Property value getter and setter
        /// </summary>
        /// <returns>
        /// Current or new property value
        /// </returns>
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Description("Indicates how nodes are displayed in the list view.")]
        [ResetPropertyUsingDefaultValue(false)]
        [DefaultValue(View.Details)]
        public View NodesListViewView
        {
            get
            {
                // Reads the mode straight from nodesListView rather than from a stored field, so
                // it reflects any change applied directly to that list view.
                return nodesListView.View;
            }
            set
            {
                // Starts as false, so a View value that has no case below, such as an out-of-range
                // enum value, is rejected by the check after the switch.
                bool viewAllowed = false;
                switch (value)
                {
                    case View.Details:
                        viewAllowed = _options.ListAllowViewDetails;
                        break;
                    case View.LargeIcon:
                        viewAllowed = _options.ListAllowViewLargeIcon;
                        break;
                    case View.List:
                        viewAllowed = _options.ListAllowViewList;
                        break;
                    case View.Tile:
                        viewAllowed = _options.ListAllowViewTile;
                        break;
                    case View.SmallIcon:
                        viewAllowed = _options.ListAllowViewSmallIcon;
                        break;
                }

                // An allowed mode is applied through ListViewNoFlickerExtension.SetView. A
                // disallowed mode throws InvalidOperationException without calling SetView, so the
                // current view stays as it was. For example, setting View.Tile while
                // _options.ListAllowViewTile is false throws.
                if (viewAllowed)
                {
                    ListViewNoFlickerExtension.SetView(nodesListView, value);
                }
                else
                {
                    throw new InvalidOperationException();
                }
            }
        }

        /// <summary>
        /// Property value getter and setter
        /// </summary>
        /// <returns>
        /// Current or new property value
        /// </returns>
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Description("Indicates how nodes are displayed in the selected list view.")]
        [ResetPropertyUsingDefaultValue(false)]
        [DefaultValue(View.Details)]
        public View SelectedNodesListViewView
        {
            get
            {
                return selectedNodesListView.View;
            }
            set
            {
                // Same gate as NodesListViewView, but checked against the SelectedList flags of
                // _options, so the two lists can allow different sets of modes.
                bool viewAllowed = false;
                switch (value)
                {
                    case View.Details:
                        viewAllowed = _options.SelectedListAllowViewDetails;
                        break;
                    case View.LargeIcon:
                        viewAllowed = _options.SelectedListAllowViewLargeIcon;
                        break;
                    case View.List:
                        viewAllowed = _options.SelectedListAllowViewList;
                        break;
                    case View.Tile:
                        viewAllowed = _options.SelectedListAllowViewTile;
                        break;
                    case View.SmallIcon:
                        viewAllowed = _options.SelectedListAllowViewSmallIcon;
                        break;
                }

                if (viewAllowed)
                {
                    ListViewNoFlickerExtension.SetView(selectedNodesListView, value);
                }
                else
                {
                    throw new InvalidOperationException();
                }
            }
        }

        #endregion

        #region Public events

        /// <summary>
        /// Occurs after click on OK button. Allows validation selected nodes before the form is closed. HookFormClosing property must be set.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_HookFormClosing")]
        [Description("Occurs after click on OK button. Allows validation selected nodes " +
            "before the form is closed. HookFormClosing property must be set.")]
        public event EventHandler<BrowseValidationEventArgs> Oking
        {
            // Handlers live in the inherited Events list under OkingKey rather than in a delegate
            // field, so anything raising Oking must read the delegate back with the same key.
            add { Events.AddHandler(OkingKey, value); }
            remove { Events.RemoveHandler(OkingKey, value); }
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Runs the reset as up to four phases. callBackPoint picks the first phase to run, because
        /// each phase runs only when callBackPoint is at most its number. A phase that returns true
        /// ends this call. Phase 1 always returns true after giving the cache root callback
        /// parameters that carry 2. Phase 2 gives SetNewCurrentPath parameters that carry 3. So a
        /// call with callBackPoint 2 skips phases 0 and 1, and a call with 3 runs only phase 3.
        /// </summary>
        private void ResetForm(BrowseNodesResetFormOptions resetFormOptions, int callBackPoint, Guid resetLineGuid)
        {
            {
                // Checked on every call, including calls entered with a later callBackPoint, so an
                // inactive control runs no phase at all.
                if (!_isActive)
                    return;

                // Phase 0 always returns false, so a call that starts at 0 always goes on into
                // phase 1.
                if (callBackPoint <= 0)
                {
                    if (ResetFormPhase0(resetFormOptions))
                        return;
                }

                // Phase 1 always returns true, so a call that starts at 0 or 1 never reaches
                // phases 2 or 3 itself.
                if (callBackPoint <= 1)
                {
                    if (ResetFormPhase1(resetFormOptions, resetLineGuid))
                        return;
                }

                if (callBackPoint <= 2)
                {
                    if (ResetFormPhase2(resetFormOptions, resetLineGuid))
                        return;
                }

                // Reached without a pending callback only when phase 2 returned false, meaning
                // SetCurrentPath was not requested.
                if (callBackPoint <= 3)
                    ResetFormPhase3(resetFormOptions);
            }
        }

        /// <summary>
        /// Turns off current-path events, optionally empties the tree and both lists, moves focus
        /// and clears _selectedNodeId. _raiseCurrentPathEvent stays false until phase 1 has reset
        /// the path fields.
        /// </summary>
        private bool ResetFormPhase0(BrowseNodesResetFormOptions resetFormOptions)
        {
            _raiseCurrentPathEvent = false;
            // Focus is parked on the cancel button while the views may be cleared. It is then
            // moved to the first pane that shows any node kinds.
            cancelButton.Select();
            {
                // Each option is tested as (options & flag) == flag, so every reset step is chosen
                // independently within the combined options value.
                if ((resetFormOptions & BrowseNodesResetFormOptions.ClearCache) ==
                    BrowseNodesResetFormOptions.ClearCache)
                {
                    nodesTreeView.Nodes.Clear();
                    _selectedTreeNode = null;
                    nodesListView.Clear();
                    // The marker manager is reset in the same ClearCache step as the tree and
                    // lists, so markers and view content are cleared together.
                    _markerManager.Reset();
                    selectedNodesListView.Clear();
                }
            }
            // Preference order is the tree view when _showTreeNodeKinds is not None, else the
            // nodes list when _showListNodeKinds is not None. Otherwise focus goes to the
            // selected-nodes list, even when both kinds are None.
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
        /// Clears the status and, according to the flags, the error messages and the cached filter
        /// and path state. It then registers a callback and starts browsing children. It always
        /// returns true, so the current ResetForm call ends here. The callback parameters carry
        /// resume point 2 together with _isActiveGuid and resetLineGuid.
        /// </summary>
        private bool ResetFormPhase1(BrowseNodesResetFormOptions resetFormOptions, Guid resetLineGuid)
        {
            _status = BrowseNodesControlStatus.None;
            _statusToDisplay = BrowseNodesControlStatus.None;
            // Both status fields and _statusLink are reset before UpdateStatusText runs, so the
            // status text is refreshed from the cleared values.
            _statusLink.Clear();
            UpdateStatusText();
            if ((resetFormOptions & BrowseNodesResetFormOptions.ClearErrorMessages) ==
                BrowseNodesResetFormOptions.ClearErrorMessages)
            {
                ResetExceptions();
            }
            if ((resetFormOptions & BrowseNodesResetFormOptions.ClearCache) ==
                BrowseNodesResetFormOptions.ClearCache)
            {
                // Both slots of the two filter arrays are reset, and the event path becomes an
                // empty sequence marked as partial.
                _filterPropertyChanged[0] = false;
                _filterPropertyChanged[1] = false;
                _filterTreeNode[0] = null;
                _filterTreeNode[1] = null;
                _eventCurrentPath = Enumerable.Empty<object>();
                _eventCurrentPathPartially = true;

                // The cache root is replaced only under ClearCache. Without that flag the existing
                // _cacheRoot is used for SetCallBack below, so it must already exist from an
                // earlier reset.
                _cacheRoot = new BrowseNodeWithParent {IsCacheRoot = true, Kinds = BrowseNodeKinds.Branch};
            }

            // Current-path events are re-enabled only after the path fields have been reset above,
            // while the optional collapse and the browse still follow.
            _raiseCurrentPathEvent = true;

            if ((resetFormOptions & BrowseNodesResetFormOptions.CollapseBranches) ==
                BrowseNodesResetFormOptions.CollapseBranches)
            {
                nodesTreeView.CollapseAll();
            }

            // The callback is set on the cache root before BrowseChildrenFrom is called. Its
            // parameters keep the original options, resume point 2, the _isActiveGuid current at
            // this moment, and the resetLineGuid of this reset.
            _cacheRoot.SetCallBack(BrowseNodeKinds.All,
                Call,
                new ResetFormCallBackParameters(resetFormOptions, 2, _isActiveGuid, resetLineGuid));
            BrowseChildrenFrom(null, BrowseNodeKinds.All, invalidate: false, waitInvalidate: true,
                specificKinds: BrowseNodeKinds.All, forceUpdateImageIndices: true);

            return true;
        }

        /// <summary>
        /// Reapplies predefined filters, manually added paths and the current path, each only when
        /// its flag is set. Before each step, the matching _isActiveFor field takes a copy of
        /// _isActive. It returns true only under SetCurrentPath, after giving SetNewCurrentPath
        /// resume point 3. Otherwise it returns false and ResetForm runs phase 3 directly.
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


            {
                // _terminalNodePlace is copied to _resetTerminalNodePlace whether or not
                // SetCurrentPath is requested.
                _resetTerminalNodePlace = _terminalNodePlace;
                _isActiveForCurrentPath = _isActive;
                if ((resetFormOptions & BrowseNodesResetFormOptions.SetCurrentPath) ==
                    BrowseNodesResetFormOptions.SetCurrentPath)
                {
                    // GenerateNewLineGuid refreshes _setCurrentPathLineGuid for this request and
                    // resets the SettingCurrentPath status. It does this before SetNewCurrentPath
                    // receives the Guid.
                    SetNewCurrentPath(true,
                        new ResetFormCallBackParameters(resetFormOptions, 3, _isActiveGuid, resetLineGuid),
                        GenerateNewLineGuid(ref _setCurrentPathLineGuid, BrowseNodesControlStatus.SettingCurrentPath));
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Starts allowing the user to interact with the browse node viewer.
        /// </summary>
        public void Start()
        {
            // Without a window handle IsActive is left alone, and _startAfterCreateHandle records
            // the request instead. So calling Start before the handle exists does not activate the
            // control immediately.
            if (IsHandleCreated)
            {
                IsActive = true;
                return;
            }
            _startAfterCreateHandle = true;
        }

        /// <summary>
        /// Stops allowing the user to interact with the browse node viewer.
        /// </summary>
        public void Stop()
        {
            // Clears IsActive whether or not the handle exists. It does not touch
            // _startAfterCreateHandle, so a Start requested before handle creation stays recorded.
            IsActive = false;
        }

        #endregion

        #region IBrowseErrorsProducer Members

        /// <summary>
        /// Event raised when there are any browse errors.
        /// </summary>
        [Description("Event raised when there are any browse errors.")]
        public event EventHandler<BrowseErrorsEventArgs> BrowseErrorsEvent
        {
            // Stored under BrowseErrorsEventKey in the inherited Events list, like the other
            // events here.
            add { Events.AddHandler(BrowseErrorsEventKey, value); }
            remove { Events.RemoveHandler(BrowseErrorsEventKey, value); }
        }

        /// <summary>
        /// Raises the <see cref="BrowseErrorsEvent" /> event.
        /// </summary>
        /// <param name="e">
        /// A <see cref="BrowseErrorsEventArgs" /> that contains the event data.
        /// </param>
        private void OnBrowseErrorsEvent([NotNull] BrowseErrorsEventArgs e)
        {
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        #endregion

        #region Public events, which notify about change of properties

        /// <summary>
        /// Event raised when the value of the <see cref="SelectedNodePaths" /> property is changed on this control.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SelectedNodePaths")]
        [Description("Event raised when the value of the SelectedNodePaths property is changed on this control.")]
        public event EventHandler<EventArgs> SelectedNodePathsChanged
        {
            add { Events.AddHandler(SelectedNodePathsChangedKey, value); }
            remove { Events.RemoveHandler(SelectedNodePathsChangedKey, value); }
        }

        /// <summary>
        /// Raises the <see cref="SelectedNodePathsChanged" /> event.
        /// </summary>
        /// <remarks>
        /// Can also be made public, in case you need to raise the event externally.
        /// </remarks>
        private void OnSelectedNodePathsChanged()
        {
            // Reads the delegate from the Events list at raise time. When no handler has been
            // added the entry is null and nothing is invoked.
            EventHandler<EventArgs> eH = (EventHandler<EventArgs>) Events[SelectedNodePathsChangedKey];
            eH?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Event raised when the information node is changed on this control.
        /// </summary>
        [Description("Event raised when the information node is changed on this control.")]
        public event EventHandler<BrowseNodePathEventArgs> InformationNodePathChanged
        {
            add { Events.AddHandler(InformationNodePathChangedKey, value); }
            remove { Events.RemoveHandler(InformationNodePathChangedKey, value); }
        }

        /// <summary>
        /// Returns the inherited ActiveControl, which can be null when no child control is active.
        /// </summary>
        [CanBeNull]
        private Control GetActiveControl()
        {
            return ActiveControl;
        }

        /// <summary>
        /// Raises the <see cref="InformationNodePathChanged" /> event.
        /// </summary>
        /// <param name="e">
        /// A <see cref="BrowseNodePathEventArgs" /> that contains the event data.
        /// </param>
        private void OnInformationNodePathChanged([NotNull] BrowseNodePathEventArgs e)
        {
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        /// <summary>
        /// Event raised when the value of the <see cref="CurrentPath" /> property is changed on this control.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_CurrentPath")]
        [Description("Event raised when the value of the CurrentPath property is changed on this control.")]
        public event EventHandler<BrowseCurrentPathEventArgs> CurrentPathChanged
        {
            add { Events.AddHandler(CurrentPathChangedKey, value); }
            remove { Events.RemoveHandler(CurrentPathChangedKey, value); }
        }

        /// <summary>
        /// Raises the <see cref="CurrentPathChanged" /> event.
        /// </summary>
        /// <param name="e">
        /// A <see cref="BrowseCurrentPathEventArgs" /> that contains the event data.
        /// </param>
        private void OnCurrentPathChanged([NotNull] BrowseCurrentPathEventArgs e)
        {
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        #endregion

        #region Public events, which notify about change of selection (but not yet completed)

        /// <summary>
        /// Occurs when the selectable node in tree is double-clicked.
        /// </summary>
        [Description("Occurs when the selectable node in tree is double-clicked.")]
        public event EventHandler<BrowseNodePathEventArgs> DoubleClickOnSelectableNodeInTree
        {
            add { Events.AddHandler(DoubleClickOnSelectableNodeInTreeKey, value); }
            remove { Events.RemoveHandler(DoubleClickOnSelectableNodeInTreeKey, value); }
        }

        /// <summary>
        /// Raises the <see cref="DoubleClickOnSelectableNodeInTree" /> event.
        /// </summary>
        /// <param name="e">
        /// A <see cref="BrowseNodePathEventArgs" /> that contains the event data.
        /// </param>
        private void OnDoubleClickOnSelectableNodeInTree([NotNull] BrowseNodePathEventArgs e)
        {
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        /// <summary>
        /// Occurs when the selectable node in list is double-clicked.
        /// </summary>
        [Description("Occurs when the selectable node in list is double-clicked.")]
        public event EventHandler<BrowseNodePathEventArgs> DoubleClickOnSelectableNodeInList
        {
            add { Events.AddHandler(DoubleClickOnSelectableNodeInListKey, value); }
            remove { Events.RemoveHandler(DoubleClickOnSelectableNodeInListKey, value); }
        }

        /// <summary>
        /// Raises the <see cref="DoubleClickOnSelectableNodeInList" /> event.
        /// </summary>
        /// <param name="e">
        /// A <see cref="BrowseNodePathEventArgs" /> that contains the event data.
        /// </param>
        private void OnDoubleClickOnSelectableNodeInList([NotNull] BrowseNodePathEventArgs e)
        {
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        #endregion

        #region Public events, styling

        /// <summary>
        /// Event raised when the value of the <see cref="IsActive" /> property is changed on this control.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_IsActive")]
        [Description("Event raised when the value of the IsActive property is changed on this control.")]
        public event EventHandler<EventArgs> IsActiveChanged
        {
            add { Events.AddHandler(IsActiveChangedKey, value); }
            remove { Events.RemoveHandler(IsActiveChangedKey, value); }
        }

        /// <summary>
        /// Raises the <see cref="IsActiveChanged"/> event.
        /// </summary>
        /// <remarks>
        /// Can also be made public, in case you need to raise the event externally.
        /// </remarks>
        private void OnIsActiveChanged()
        {
            // Same pattern as OnSelectedNodePathsChanged: the delegate is looked up by
            // IsActiveChangedKey and invoked only when present.
            EventHandler<EventArgs> eH = (EventHandler<EventArgs>) Events[IsActiveChangedKey];
            eH?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Event raised when the value of the <see cref="MinimumSize" /> property is changed after redesign of controls
        /// on this control.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_MinimumSize")]
        [Description("Event raised when the value of the MinimumSize property is changed after redesign " +
            "of controls on this control.")]
        public event EventHandler<EventArgs> MinimumSizeChanged
        {
            add { Events.AddHandler(MinimumSizeChangedKey, value); }
            remove { Events.RemoveHandler(MinimumSizeChangedKey, value); }
        }

        /// <summary>
        /// Raises the <see cref="MinimumSizeChanged"/> event.
        /// </summary>
        /// <remarks>
        /// Can also be made public, in case you need to raise the event externally.
        /// </remarks>
        private void OnMinimumSizeChanged()
        {
            // Looks the delegate up by MinimumSizeChangedKey and invokes it with EventArgs.Empty
            // only when a handler exists.
            EventHandler<EventArgs> eH = (EventHandler<EventArgs>) Events[MinimumSizeChangedKey];
            eH?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region Utility methods

        /// <summary>
        /// Hands the ref field to the cache root's GenerateNewLineGuid, then resets the given
        /// status. It returns whatever the field holds after both calls. For example,
        /// ResetFormPhase2 passes _setCurrentPathLineGuid with SettingCurrentPath.
        /// </summary>
        private Guid GenerateNewLineGuid(ref Guid lineGuid, BrowseNodesControlStatus statusPropertyToReset)
        {
            _cacheRoot.GenerateNewLineGuid(ref lineGuid);
            ResetStatusI(statusPropertyToReset);
            return lineGuid;
        }

        private Guid GenerateNewLineGuid([NotNull] ICollection<Guid> lineGuids)
        {
            ContractUtils.RequiresNotNull(lineGuids, nameof(lineGuids));

            Guid lineGuidInserted = default(Guid);

            return lineGuidInserted;
        }

        private void ResetLineGuids([NotNull] List<Guid> lineGuids, BrowseNodesControlStatus statusPropertyToReset)
        {
            ContractUtils.RequiresNotNull(lineGuids, nameof(lineGuids));
        }

        #endregion

        #region Events handlers

        /// <summary>
        /// This handler, like the other event handlers that follow it, passes its arguments to
        /// ContractUtils.RequiresNotNull and has no further step.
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

        private void AddButtonClickI([NotNull] Control button)
        {
            ContractUtils.RequiresNotNull(button, nameof(button));
        }

        private void addSubtreeButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));}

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
            ContractUtils.RequiresNotNull(e, nameof(e));}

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
            ContractUtils.RequiresNotNull(e, nameof(e));}


        /// <summary>
        /// After the argument checks it returns null and sets notUsed to false, so callers must
        /// accept a null node.
        /// </summary>
        [CanBeNull]
        private BrowseNodeWithParent CreateNodeBeforeEditLabel([NotNull] BrowseNodeWithParent parent,
            [NotNull] Type type, out bool notUsed)
        {
            ContractUtils.RequiresNotNull(parent, nameof(parent));
            ContractUtils.RequiresNotNull(type, nameof(type));

            BrowseNodeWithParent nodeWithParent = null;
            notUsed = default(bool);
            return nodeWithParent;
        }

        /// <summary>
        /// Only name is checked. The tree nodes and nodeWithParent may be null, and the result is
        /// null after the check.
        /// </summary>
        [CanBeNull]
        private BrowseNodeWithParent CreateNodeAfterEditLabel([CanBeNull] TreeNode parentTreeNode,
            [CanBeNull] TreeNode treeNode, [CanBeNull] BrowseNodeWithParent nodeWithParent, [NotNull] string name)
        {
            ContractUtils.RequiresNotNull(name, nameof(name));

            BrowseNodeWithParent newNodeWithParent = null;
            return newNodeWithParent;
        }

        private void viewsButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
            }

        /// <summary>
        /// Acts as a toggle for a view-selection check box whose Tag refers to a list view. A box
        /// that is checked or indeterminate is simply unchecked. An unchecked box is checked and
        /// opens listViewsContextMenuStrip. A sender that is not a CheckBox, or a box whose Tag is
        /// not a ListView, causes nothing.
        /// </summary>
        private void ShowViewsMenu([CanBeNull] object sender)
        {
            var checkBoxSender = sender as CheckBox;
            if (checkBoxSender != null)
            {
                if (checkBoxSender.CheckState != CheckState.Unchecked)
                {
                    checkBoxSender.CheckState = CheckState.Unchecked;
                }
                else
                {
                    var referencedListView = checkBoxSender.Tag as ListView;
                    if (referencedListView != null)
                    {
                        // The menu's Tag keeps the check box that opened it, so the box that
                        // opened the menu can be found from the menu.
                        listViewsContextMenuStrip.Tag = checkBoxSender;
                        // Only nodesListView uses the List flags. Any other referenced list view
                        // gets the SelectedList flags, so the visible entries match what the
                        // corresponding view-mode property setter accepts.
                        if (referencedListView == nodesListView)
                        {
                            detailsToolStripMenuItem.Visible = _options.ListAllowViewDetails;
                            tileToolStripMenuItem.Visible = _options.ListAllowViewTile;
                            smallIconToolStripMenuItem.Visible = _options.ListAllowViewSmallIcon;
                            largeIconToolStripMenuItem.Visible = _options.ListAllowViewLargeIcon;
                            listToolStripMenuItem.Visible = _options.ListAllowViewList;
                        }
                        else
                        {
                            detailsToolStripMenuItem.Visible = _options.SelectedListAllowViewDetails;
                            tileToolStripMenuItem.Visible = _options.SelectedListAllowViewTile;
                            smallIconToolStripMenuItem.Visible = _options.SelectedListAllowViewSmallIcon;
                            largeIconToolStripMenuItem.Visible = _options.SelectedListAllowViewLargeIcon;
                            listToolStripMenuItem.Visible = _options.SelectedListAllowViewList;
                        }
                        // At most one item is checked: the one that matches the referenced view's
                        // current mode.
                        detailsToolStripMenuItem.Checked = referencedListView.View == View.Details;
                        largeIconToolStripMenuItem.Checked = referencedListView.View == View.LargeIcon;
                        listToolStripMenuItem.Checked = referencedListView.View == View.List;
                        smallIconToolStripMenuItem.Checked = referencedListView.View == View.SmallIcon;
                        tileToolStripMenuItem.Checked = referencedListView.View == View.Tile;
                        checkBoxSender.CheckState = CheckState.Checked;
                        // Opens the menu at x 0 and y equal to the box's Height in the box's
                        // coordinates, placing it just below the check box.
                        listViewsContextMenuStrip.Show(checkBoxSender, 0, checkBoxSender.Height);
                        listViewsContextMenuStrip.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Like the other handlers here, it passes sender and e to ContractUtils.RequiresNotNull
        /// and does nothing more.
        /// </summary>
        private void listViewsContextMenuStrip_VisibleChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        #endregion
    }
}
