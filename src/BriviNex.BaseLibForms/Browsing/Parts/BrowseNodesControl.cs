/*
 * Holds the designer-visible and runtime properties of a browse control, which shows nodes in a
 * tree view, a list view and a selected-nodes list, and saves its pane layout to a string. Several
 * properties have two sources. While the control is active (_isActiveForSelectedNodePaths,
 * _isActiveForNodeFilters, _isActive), getters read the live views; otherwise they return values
 * stored by the setters, and setters pass new values to handlers such as SelectedNodesChanged or
 * NodeFiltersChanged. UserSettingsPersistence writes splitter positions, pane on/off states, list
 * view modes and search box settings through EnumeratedPersistence, and SetUserSettingsPersistence
 * reads them back in the same groups. DesignStyle groups eight behaviour flags into named presets.
 */
#pragma warning disable 1591

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Extensions.Internal;
    using global::System.Windows.Forms;
    using global::System.Linq;

    internal partial class BrowseNodesControl : global::System.Windows.Forms.UserControl, IBrowseErrorPresentation, IBrowseNodesControl, IBrowseErrorsProducer, IBrowsePresentationHost, global::Microsoft.Extensions.DependencyInjection.IServiceScope, global::System.IDisposable, IBrowseNodesControlCommunication
    {
        /// <summary>
        /// Padding between the control's edge and its internal controls. The designer default is
        /// zero on all sides.
        /// </summary>
        [global::System.ComponentModel.DefaultValueAttribute(typeof(global::System.Windows.Forms.Padding), "0,0,0,0")]
        [global::System.ComponentModel.DisplayNameAttribute("Interior Padding")]
        [global::System.ComponentModel.DescriptionAttribute("Represents distance from the edge of the internal controls.")]
        public global::System.Windows.Forms.Padding InteriorPadding
        {
            get
            {
                return _interiorPadding;
            }
            set
            {
                // An equal value is ignored, so assigning the same padding never triggers
                // OptionsChanged.
                if (_interiorPadding != value)
                {
                    _interiorPadding = value;
                    // Before the components are initialized, only the field is recorded and the
                    // child controls are not touched; OptionsChanged runs only once initialization
                    // has happened.
                    if (_componentsAreInitialized)
                        OptionsChanged();
                }
            }
        }

        /// <summary>
        /// Which parts are reset after the control is shown. The value is stored without validation
        /// or side effects and defaults to ResetDefault.
        /// </summary>
        [global::System.ComponentModel.DefaultValueAttribute(BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesResetFormOptions.ResetDefault)]
        [global::System.ComponentModel.DisplayNameAttribute("Reset Form After Show")]
        [global::System.ComponentModel.DescriptionAttribute("Indicates which parts are reset after showing.")]
        public BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesResetFormOptions ResetFormAfterShow
        {
            get
            {
                return _resetFormAfterShow;
            }
            set
            {
                _resetFormAfterShow = value;
            }
        }

        /// <summary>
        /// Selected nodes as paths, each path being a sequence of node objects. The property is
        /// hidden from the designer and not serialized, and InvalidValueAttribute marks null as a
        /// value expected to raise ArgumentNullException.
        /// </summary>
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [global::BriviNex.BaseLib.Testing.InvalidValueAttribute(null, typeof(global::System.ArgumentNullException))]
        [global::System.ComponentModel.Browsable(false)]
        public System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<object>> SelectedNodePaths
        {
            // Reads the internal BrowseNodePaths, which is either live or pending (see
            // GetSelectedNodePathInternal), and converts it to the external nested-enumerable
            // form.
            get { return GetSelectedNodePathInternal().ToExternal(); }
            set
            {
                // The value is wrapped as not yet validated and stored as the pending selection
                // before SelectedNodesChanged is called, so the handler sees the new pending
                // value.
                _newSelectedNodePaths = new BrowseNodePathsNoValidated(value);
                SelectedNodesChanged();
            }
        }

        /// <summary>
        /// Returns the current selection and is annotated as never returning null. While the
        /// control is active for selected paths, the selection is built from the live views;
        /// otherwise the method returns the pending value last assigned through SelectedNodePaths.
        /// </summary>
        [global::JetBrains.Annotations.NotNull()]
        private BrowseNodePaths GetSelectedNodePathInternal()
        {
            if (_isActiveForSelectedNodePaths)
            {
                // The destination control decides which view holds the selection: the
                // selected-nodes list, the main list view or the tree view, or none at all.
                switch (GetSelectedDestinationControl())
                {
                    case SelectedDestinationControl.None:
                        return BrowseNodePaths.Empty;
                    case SelectedDestinationControl.SelectedListView:
                        // The items of the selected-nodes list are converted, restricted to the
                        // kinds allowed for selection.
                        return GetNodePathsFrom(selectedNodesListView.Items, _allowedSelectedKinds);
                    case SelectedDestinationControl.ListView:
                        // In single-select mode, a lone selected list item that GetSelectable
                        // rejects yields Empty rather than a one-item path set. GetSelectable
                        // checks the item against the browseable source, the allowed kinds and the
                        // selectable filter. In multi-select mode, or with zero or several
                        // selected items, the items go straight to GetNodePathsFrom.
                        if (!_multiSelect && nodesListView.SelectedItems.Count == 1 &&
                            !BrowseNodeWithParent.GetSelectable(_browseable, nodesListView.SelectedItems[0],
                                _allowedSelectedKinds, _selectableFilter))
                            return BrowseNodePaths.Empty;
                        return GetNodePathsFrom(nodesListView.SelectedItems, _allowedSelectedKinds);
                    case SelectedDestinationControl.TreeView:
                        // Only the tree node returned by GetValidSelectedTreeNode is used, again
                        // restricted to the allowed selected kinds.
                        return GetNodePathsFrom(GetValidSelectedTreeNode(), _allowedSelectedKinds);
                    default:
                        // Any other destination value goes through GetNodePathsFrom with a null
                        // tree node and no allowed kinds.
                        return GetNodePathsFrom((TreeNode)null, BrowseNodeKinds.None);
                }
            }
            {
                // Every switch case above returns, so this block is reached only when the control
                // is not active for selected paths. It hands back the pending selection unchanged.
                return _newSelectedNodePaths;
            }
        }

        /// <summary>
        /// Current status of the browse control. It is read-only and hidden from the designer.
        /// </summary>
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [global::System.ComponentModel.Browsable(false)]
        public BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesControlStatus Status
        {
            get
            {
                return _status;
            }
        }

        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [global::System.ComponentModel.Browsable(false)]
        public BriviNex.BaseLib.Forms.Browsing.Parts.BrowseTerminalNodePlace TerminalNodePlace
        {
            get
            {
                // While the control is active, the value comes from the focus: a valid focused
                // list item gives PreferList, and anything else gives PreferTree. While it is
                // inactive, the stored value is returned.
                if (_isActive)
                {
                    if (GetValidFocusedListViewItem() != null)
                        return BrowseTerminalNodePlace.PreferList;
                    else
                        return BrowseTerminalNodePlace.PreferTree;
                }
                else
                    return _terminalNodePlace;
            }
            set
            {
                // The setter writes both the current place and the reset place, so the two fields
                // are equal after any assignment.
                _terminalNodePlace = value;
                _resetTerminalNodePlace = value;
            }
        }

        /// <summary>
        /// Branch filters keyed by object. While active for node filters, the getter builds the
        /// dictionary from the live state for the Branches kind index; otherwise it returns the
        /// dictionary last assigned.
        /// </summary>
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [global::BriviNex.BaseLib.Testing.InvalidValueAttribute(null, typeof(global::System.ArgumentNullException))]
        [global::System.ComponentModel.Browsable(false)]
        public System.Collections.Generic.Dictionary<object, object> BranchFilters
        {
            get
            {
                if (_isActiveForNodeFilters)
                    return GetNodeFilters(BrowseNodeWithParent.KindIndex.Branches);
                else
                    return _newBranchFilters;
            }
            set
            {
                // The dictionary reference is stored as given. NodeFiltersChanged is then told
                // that only branch filters changed.
                _newBranchFilters = value;
                NodeFiltersChanged(BrowseNodeKinds.Branch);
            }
        }

        /// <summary>
        /// Follows the same pattern as BranchFilters, but uses the Leaves kind index and reports
        /// the Leaf kind on change.
        /// </summary>
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [global::BriviNex.BaseLib.Testing.InvalidValueAttribute(null, typeof(global::System.ArgumentNullException))]
        [global::System.ComponentModel.Browsable(false)]
        public System.Collections.Generic.Dictionary<object, object> LeafFilters
        {
            get
            {
                if (_isActiveForNodeFilters)
                    return GetNodeFilters(BrowseNodeWithParent.KindIndex.Leaves);
                else
                    return _newLeafFilters;
            }
            set
            {
                _newLeafFilters = value;
                NodeFiltersChanged(BrowseNodeKinds.Leaf);
            }
        }

        /// <summary>
        /// When true, the form icon is taken from the browse presentation. This flag and the
        /// auto-properties below have no side effects of their own; DesignStyle reads and writes
        /// them as a group.
        /// </summary>
        [global::System.ComponentModel.DefaultValueAttribute(false)]
        [global::System.ComponentModel.DisplayNameAttribute("Set Form Icon By Browse Presentation")]
        [global::System.ComponentModel.DescriptionAttribute("Indicates whether form icon is loaded from browse presentation.")]
        public bool SetFormIconByBrowsePresentation { get; set; }

        [global::System.ComponentModel.DefaultValueAttribute(false)]
        [global::System.ComponentModel.DisplayNameAttribute("Set Form Title By Browse Presentation")]
        [global::System.ComponentModel.DescriptionAttribute("Indicates whether title is loaded from browse presentation.")]
        public bool SetFormTitleByBrowsePresentation { get; set; }

        [global::System.ComponentModel.DefaultValueAttribute(false)]
        [global::System.ComponentModel.DisplayNameAttribute("Link Cancel Button To Form")]
        [global::System.ComponentModel.DescriptionAttribute("Indicates whether cancel button is linked to form cancel button.")]
        public bool LinkCancelButtonToForm { get; set; }

        /// <summary>
        /// Mirrors the visibility of buttonsPanel. The field and the panel stay in step only
        /// through this setter.
        /// </summary>
        [global::System.ComponentModel.DefaultValueAttribute(false)]
        [global::System.ComponentModel.DisplayNameAttribute("Show Buttons")]
        [global::System.ComponentModel.DescriptionAttribute("Indicates whether buttons are displayed.")]
        [ResetPropertyUsingDefaultValue(false)]
        public bool ShowButtons
        {
            get
            { 
            return _showButtons; 
         }
            set
            { 
            // An unchanged value returns early, so the panel's visibility is not assigned again.
            if (_showButtons == value)
                return;
            _showButtons = value;
            buttonsPanel.Visible = _showButtons; 
        }
        }

        /// <summary>
        /// Applies only in single-select mode: a double-click on a node then acts as a click on the
        /// OK button.
        /// </summary>
        [global::System.ComponentModel.DefaultValueAttribute(false)]
        [global::System.ComponentModel.DisplayNameAttribute("Click On OK Button After Double-click In Single Select")]
        [global::System.ComponentModel.DescriptionAttribute("Indicates whether OK button is pressed after double-click on node in single mode.")]
        public bool ClickOnOkButtonAfterDoubleClickInSingleSelect { get; set; }

        /// <summary>
        /// The Oking event relies on this flag, according to that event's description.
        /// </summary>
        [global::System.ComponentModel.DefaultValueAttribute(false)]
        [global::System.ComponentModel.DisplayNameAttribute("Hook Form Closing")]
        [global::System.ComponentModel.DescriptionAttribute("Indicates whether control hooks form closing event and cancels form close if condit" +
            "ion is false.")]
        public bool HookFormClosing { get; set; }

        /// <summary>
        /// Nullable three-state flag. Null leaves remembering to the dialog result, while true or
        /// false overrides it; the DesignStyle presets always set it to null.
        /// </summary>
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        [global::System.ComponentModel.DisplayNameAttribute("Remember Values After Inactivated")]
        [global::System.ComponentModel.DescriptionAttribute("Indicates whether control remembers values after inactivated. If null, it is by Dial" +
            "ogResult.")]
        public bool? RememberValuesAfterInactivated { get; set; }

        /// <summary>
        /// When true, browsing starts the first time the control is displayed.
        /// </summary>
        [global::System.ComponentModel.DefaultValueAttribute(true)]
        [global::System.ComponentModel.DisplayNameAttribute("Auto-Start")]
        [global::System.ComponentModel.DescriptionAttribute("Indicates whether control start browsing when control is first displayed.")]
        public bool AutoStart { get; set; }

        /// <summary>
        /// When true, browsing starts when the control is shown and stops when the form closes.
        /// </summary>
        [global::System.ComponentModel.DefaultValueAttribute(true)]
        [global::System.ComponentModel.DisplayNameAttribute("Start After Show And Stop After Closing")]
        [global::System.ComponentModel.DescriptionAttribute("Indicates whether control start browsing when is show and stop when form is closing" +
            ".")]
        public bool StartAfterShowAndStopAfterClosing { get; set; }

        /// <summary>
        /// Maps the eight behaviour flags to a named preset. The getter tests the presets in the
        /// order OnlyOne, Single, Master, Slave and returns the first whose flag combination
        /// matches exactly; any other combination is Customized.
        /// </summary>
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [global::System.ComponentModel.DisplayNameAttribute("Design Style")]
        [global::System.ComponentModel.DescriptionAttribute("Allow set style of control.")]
        public BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesControlDesignStyle DesignStyle
        {
            get
            {
                // Example: all seven booleans true with RememberValuesAfterInactivated null passes
                // this first test and yields OnlyOne. Turning only ShowButtons off fails every
                // test, because Slave also needs LinkCancelButtonToForm false, so the result is
                // Customized.
                if (SetFormIconByBrowsePresentation == true && SetFormTitleByBrowsePresentation == true && LinkCancelButtonToForm == true && ShowButtons == true && HookFormClosing == true && RememberValuesAfterInactivated.HasValue == false && AutoStart == true && StartAfterShowAndStopAfterClosing == true)
                {
                    return BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesControlDesignStyle.OnlyOne;
                }
                if (SetFormIconByBrowsePresentation == true && SetFormTitleByBrowsePresentation == true && LinkCancelButtonToForm == true && ShowButtons == true && HookFormClosing == true && RememberValuesAfterInactivated.HasValue == false && AutoStart == true && StartAfterShowAndStopAfterClosing == true)
                {
                    return BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesControlDesignStyle.Single;
                }
                if (SetFormIconByBrowsePresentation == true && SetFormTitleByBrowsePresentation == true && LinkCancelButtonToForm == true && ShowButtons == true && HookFormClosing == true && RememberValuesAfterInactivated.HasValue == false && AutoStart == true && StartAfterShowAndStopAfterClosing == true)
                {
                    return BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesControlDesignStyle.Master;
                }
                // Slave differs from the other tests only in requiring LinkCancelButtonToForm and
                // ShowButtons to be false.
                if (SetFormIconByBrowsePresentation == true && SetFormTitleByBrowsePresentation == true && LinkCancelButtonToForm == false && ShowButtons == false && HookFormClosing == true && RememberValuesAfterInactivated.HasValue == false && AutoStart == true && StartAfterShowAndStopAfterClosing == true)
                {
                    return BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesControlDesignStyle.Slave;
                }
                return BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesControlDesignStyle.Customized;
            }
            set
            {
                // Choosing a preset overwrites all eight flags. Customized, or any other value,
                // falls into default and leaves the flags as they are.
                switch (value)
                {
                    default:
                        break;
                    case BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesControlDesignStyle.OnlyOne:

                        SetFormIconByBrowsePresentation = true;

                        SetFormTitleByBrowsePresentation = true;

                        LinkCancelButtonToForm = true;

                        // Assigning through the ShowButtons property rather than its field also
                        // updates the visibility of buttonsPanel.
                        ShowButtons = true;

                        HookFormClosing = true;

                        // The default for bool? is null, which is the value every preset test in
                        // the getter requires.
                        RememberValuesAfterInactivated = default;

                        AutoStart = true;

                        StartAfterShowAndStopAfterClosing = true;

                        break;
                    case BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesControlDesignStyle.Single:

                        // Single writes the same flag values as OnlyOne.
                        SetFormIconByBrowsePresentation = true;

                        SetFormTitleByBrowsePresentation = true;

                        LinkCancelButtonToForm = true;

                        ShowButtons = true;

                        HookFormClosing = true;

                        RememberValuesAfterInactivated = default;

                        AutoStart = true;

                        StartAfterShowAndStopAfterClosing = true;

                        break;
                    case BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesControlDesignStyle.Master:

                        // Master also writes the same flag values as OnlyOne.
                        SetFormIconByBrowsePresentation = true;

                        SetFormTitleByBrowsePresentation = true;

                        LinkCancelButtonToForm = true;

                        ShowButtons = true;

                        HookFormClosing = true;

                        RememberValuesAfterInactivated = default;

                        AutoStart = true;

                        StartAfterShowAndStopAfterClosing = true;

                        break;
                    case BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesControlDesignStyle.Slave:

                        SetFormIconByBrowsePresentation = true;

                        SetFormTitleByBrowsePresentation = true;

                        // Slave unlinks the cancel button and hides the buttons, which are the two
                        // values the getter's Slave test checks for.
                        LinkCancelButtonToForm = false;

                        ShowButtons = false;

                        HookFormClosing = true;

                        RememberValuesAfterInactivated = default;

                        AutoStart = true;

                        StartAfterShowAndStopAfterClosing = true;

                        break;
                }
            }
        }

        /// <summary>
        /// The view mode is read directly from nodesListView; there is no separate backing field.
        /// </summary>
        [global::System.ComponentModel.DefaultValueAttribute(typeof(global::System.Windows.Forms.View), "Details")]
        [global::System.ComponentModel.DisplayNameAttribute("Nodes List View View")]
        [global::System.ComponentModel.DescriptionAttribute("Indicates how nodes are displayed in the list view.")]
        [ResetPropertyUsingDefaultValue(false)]
        public global::System.Windows.Forms.View NodesListViewView
        {
            get
            {
                return nodesListView.View;
            }
            set
            {
                // If SetNodesListViewView reports that it could not apply the mode, the setter
                // throws an InvalidOperationException tagged with an error id.
                if (!SetNodesListViewView(value))
                    throw new System.InvalidOperationException().SetErrorId("BriviNex.{C5B00F02}");
            }
        }

        [global::System.ComponentModel.DefaultValueAttribute(typeof(global::System.Windows.Forms.View), "Details")]
        [global::System.ComponentModel.DisplayNameAttribute("Selected Nodes List View View")]
        [global::System.ComponentModel.DescriptionAttribute("Indicates how nodes are displayed in the selected list view.")]
        [ResetPropertyUsingDefaultValue(false)]
        public global::System.Windows.Forms.View SelectedNodesListViewView
        {
            get
            {
                // Reads the mode from selectedNodesListView; the setter below follows the same
                // apply-or-throw rule as NodesListViewView.
                return selectedNodesListView.View;
            }
            set
            {
                if (!SetSelectedNodesListViewView(value))
                    throw new System.InvalidOperationException().SetErrorId("BriviNex.{74067205}");
            }
        }

        /// <summary>
        /// Layout state as a string. The getter serializes it, and the setter applies it through
        /// SetUserSettingsPersistence and keeps the string if the apply is incomplete.
        /// </summary>
        [global::JetBrains.Annotations.NotNull()]
        [global::BriviNex.BaseLib.Testing.InvalidValueAttribute(null, typeof(global::System.ArgumentNullException))]
        [global::System.ComponentModel.DisplayNameAttribute("User Settings Persistence")]
        [global::System.ComponentModel.DescriptionAttribute("User settings persistence.")]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public string UserSettingsPersistence
        {
            get
            {
                // A new builder is created on every read. Each SetValue records one enumerated
                // property, and ToXml produces the final text.
                var builder = new BriviNex.BaseLib.Forms.Common.EnumeratedPersistence<BrowseNodesControlPersistenceProperty>();
                // A fixed version value is written first, so every saved string carries it.
                builder.SetValue(BrowseNodesControlPersistenceProperty.Version, 20180201);
                // For a pane with an available on/off menu item, the on/off flag is always saved.
                // A position is saved too when the options allow the pane's size to vary. While
                // the pane is off, the remembered original position is written instead of the live
                // splitter value. Example: pane off with _originalNodeSplitterPosition at 150
                // writes 150 whatever nodeSplitter.SplitPosition holds.
                if (turnNodeInformationPaneOnOffToolStripMenuItem.Available)
                {
                    if (_options.NodeInformationVariableHeightAllowed)
                    {
                        // Which original field applies depends on where the node information pane
                        // sits: in the list panel (list bottom splitter) or under the node
                        // splitter.
                        if (!turnNodeInformationPaneOnOffToolStripMenuItem.Checked)
                            builder.SetValue(BrowseNodesControlPersistenceProperty.NodeInformationPaneSplitter, (_options.NodeInformationPaneInListPanel) ? _originalListBottomSplitterPosition : _originalNodeSplitterPosition);
                        else
                            builder.SetValue(BrowseNodesControlPersistenceProperty.NodeInformationPaneSplitter, nodeSplitter.SplitPosition);
                    }
                    builder.SetValue(BrowseNodesControlPersistenceProperty.TurnNodeInformationPaneOnOff, turnNodeInformationPaneOnOffToolStripMenuItem.Checked);
                }
                else if (_options.NodeInformationPaneInListPanel)
                {
                    if (_listBottomSplitterVisible)
                        builder.SetValue(BrowseNodesControlPersistenceProperty.NodeInformationPaneSplitter, listBottomSplitter.SplitPosition);
                }
                else
                {
                    if (_nodeSplitterVisible)
                        builder.SetValue(BrowseNodesControlPersistenceProperty.NodeInformationPaneSplitter, nodeSplitter.SplitPosition);
                }
                if (turnErrorsPaneOnOffToolStripMenuItem.Available)
                {
                    // Unlike the other toggled panes, the errors pane's position depends on the
                    // bottom splitter being visible, not on an options flag.
                    if (_bottomSplitterVisible)
                    {
                        if (!turnErrorsPaneOnOffToolStripMenuItem.Checked)
                            builder.SetValue(BrowseNodesControlPersistenceProperty.ErrorsPaneSplitter, _originalBottomSplitterPosition);
                        else
                            builder.SetValue(BrowseNodesControlPersistenceProperty.ErrorsPaneSplitter, bottomSplitter.SplitPosition);
                    }
                    builder.SetValue(BrowseNodesControlPersistenceProperty.TurnErrorsPaneOnOff, turnErrorsPaneOnOffToolStripMenuItem.Checked);
                }
                else
                {
                    if (_bottomSplitterVisible)
                        builder.SetValue(BrowseNodesControlPersistenceProperty.ErrorsPaneSplitter, bottomSplitter.SplitPosition);
                }
                if (turnActionsPaneOnOffToolStripMenuItem.Available)
                {
                    if (_options.ActionsPaneVariableWidthAllowed)
                    {
                        if (!turnActionsPaneOnOffToolStripMenuItem.Checked)
                        {
                            // With pane descriptors, the original position comes from the right
                            // pane owner rather than from _originalActionsSplitterPosition.
                            builder.SetValue(BrowseNodesControlPersistenceProperty.ActionsAndLegendPaneSplitter, (_usePaneDescriptors) ? _rightPaneOwner.GetOriginalSplitPosition(_rightPane) : _originalActionsSplitterPosition);
                        }
                        else
                            builder.SetValue(BrowseNodesControlPersistenceProperty.ActionsAndLegendPaneSplitter, actionsSplitter.SplitPosition);
                    }
                    builder.SetValue(BrowseNodesControlPersistenceProperty.TurnActionsPaneOnOff, turnActionsPaneOnOffToolStripMenuItem.Checked);
                }
                else
                {
                    if (_actionsAndLegendSplitterVisible)
                        builder.SetValue(BrowseNodesControlPersistenceProperty.ActionsAndLegendPaneSplitter, actionsSplitter.SplitPosition);
                }
                if (turnLegendPaneOnOffToolStripMenuItem.Available)
                {
                    // The legend pane follows the same rules as the node information pane, with a
                    // single original field.
                    if (_options.LegendPaneVariableHeightAllowed)
                    {
                        if (!turnLegendPaneOnOffToolStripMenuItem.Checked)
                            builder.SetValue(BrowseNodesControlPersistenceProperty.LegendPaneSplitter, _originalLegendSplitterPosition);
                        else
                            builder.SetValue(BrowseNodesControlPersistenceProperty.LegendPaneSplitter, legendSplitter.SplitPosition);
                    }
                    builder.SetValue(BrowseNodesControlPersistenceProperty.TurnLegendPaneOnOff, turnLegendPaneOnOffToolStripMenuItem.Checked);
                }
                else
                {
                    if (_legendSplitterVisible)
                        builder.SetValue(BrowseNodesControlPersistenceProperty.LegendPaneSplitter, legendSplitter.SplitPosition);
                }
                // Both list view modes are written unconditionally.
                builder.SetValue(BrowseNodesControlPersistenceProperty.NodesListViewView, NodesListViewView);
                builder.SetValue(BrowseNodesControlPersistenceProperty.SelectedNodesListViewView, SelectedNodesListViewView);
                // The remaining splitters are saved only while visible. A hidden splitter leaves
                // its property absent from the output.
                if (treePanelSplitter.Visible)
                    builder.SetValue(BrowseNodesControlPersistenceProperty.TreePaneSplitter, treePanelSplitter.SplitPosition);
                if (listSplitter.Visible)
                    builder.SetValue(BrowseNodesControlPersistenceProperty.ListPaneSplitter, listSplitter.SplitPosition);
                if (_branchFilterSplitterVisible)
                    builder.SetValue(BrowseNodesControlPersistenceProperty.BranchFilterPaneSplitter, branchFilterSplitter.SplitPosition);
                if (_leafFilterSplitterVisible)
                    builder.SetValue(BrowseNodesControlPersistenceProperty.LeafFilterPaneSplitter, leafFilterSplitter.SplitPosition);
                if (_topSplitterVisible)
                    builder.SetValue(BrowseNodesControlPersistenceProperty.FormInformationPaneSplitter, topSplitter.SplitPosition);
                if (_selectedBottomSplitterVisible)
                    builder.SetValue(BrowseNodesControlPersistenceProperty.SelectedBottomPaneSplitter, selectedBottomSplitter.SplitPosition);
                // Search box settings are nested as the search engine's own persistence string.
                // They are written only when the box is shown and an engine exists.
                if (_options.ShowSearchBox && _searchEngine != null)
                    builder.SetValue(BrowseNodesControlPersistenceProperty.SearchBoxSettings, _searchEngine.UserSettingsPersistence);
                return builder.ToXml();
            }
            set
            {
                // If applying fails, the whole string is kept in
                // _unsuccessfulUserSettingsPersistence; a successful apply clears that field.
                if (!SetUserSettingsPersistence(value))
                {
                    _unsuccessfulUserSettingsPersistence = value;
                }
                else
                {
                    _unsuccessfulUserSettingsPersistence = null;
                }
            }
        }

        /// <summary>
        /// Applies a persistence string group by group, in the order the getter writes the groups.
        /// A value is used only when GetValue returns true for it and its target is in the state
        /// the getter would have saved it from; every other entry is skipped. The method returns
        /// false only when the tree pane splitter does not end at the requested position.
        /// </summary>
        private bool SetUserSettingsPersistence([global::JetBrains.Annotations.NotNull()] string userSettingsPersistence)
        {
            bool success = true;
            var reader = new BriviNex.BaseLib.Forms.Common.EnumeratedPersistence<BrowseNodesControlPersistenceProperty>(userSettingsPersistence);
            // The toggled branch runs only when the menu item is available and the on/off flag is
            // present. Otherwise the untoggled branches below handle the position, as in the
            // getter. Example: an available menu item with no stored flag falls through to the
            // list bottom or node splitter branch.
            if (turnNodeInformationPaneOnOffToolStripMenuItem.Available && reader.GetValue<bool>(BrowseNodesControlPersistenceProperty.TurnNodeInformationPaneOnOff, out bool nodeInformationPaneOn))
            {
                if (_options.NodeInformationVariableHeightAllowed && reader.GetValue<int>(BrowseNodesControlPersistenceProperty.NodeInformationPaneSplitter, out int nodeInformationPosition))
                {
                    // While the pane is off, the position goes into the original field the getter
                    // saves in that state, so a read right after this set returns the same number.
                    // While the pane is on, the live splitter moves.
                    if (!turnNodeInformationPaneOnOffToolStripMenuItem.Checked)
                    {
                        if (_options.NodeInformationPaneInListPanel)
                            _originalListBottomSplitterPosition = nodeInformationPosition;
                        else
                            _originalNodeSplitterPosition = nodeInformationPosition;
                    }
                    else if (_options.NodeInformationPaneInListPanel)
                        listBottomSplitter.SplitPosition = nodeInformationPosition;
                    else
                        nodeSplitter.SplitPosition = nodeInformationPosition;
                }
                // The position is applied before the pane is switched. The switch happens only
                // when the stored state differs from the menu item's check state.
                if (nodeInformationPaneOn != turnNodeInformationPaneOnOffToolStripMenuItem.Checked)
                    TurnNodeInformationPaneOnOff(nodeInformationPaneOn);
            }
            else if (_options.NodeInformationPaneInListPanel)
            {
                if (_listBottomSplitterVisible && reader.GetValue<int>(BrowseNodesControlPersistenceProperty.NodeInformationPaneSplitter, out int listBottomPosition))
                    listBottomSplitter.SplitPosition = listBottomPosition;
            }
            else
            {
                if (_nodeSplitterVisible && reader.GetValue<int>(BrowseNodesControlPersistenceProperty.NodeInformationPaneSplitter, out int nodePosition))
                    nodeSplitter.SplitPosition = nodePosition;
            }
            if (turnErrorsPaneOnOffToolStripMenuItem.Available && reader.GetValue<bool>(BrowseNodesControlPersistenceProperty.TurnErrorsPaneOnOff, out bool errorsPaneOn))
            {
                // Errors pane: the position needs a visible bottom splitter; it goes into
                // _originalBottomSplitterPosition while the pane is off and into the live splitter
                // while it is on.
                if (_bottomSplitterVisible && reader.GetValue<int>(BrowseNodesControlPersistenceProperty.ErrorsPaneSplitter, out int errorsPosition))
                {
                    if (!turnErrorsPaneOnOffToolStripMenuItem.Checked)
                        _originalBottomSplitterPosition = errorsPosition;
                    else
                        bottomSplitter.SplitPosition = errorsPosition;
                }
                // As with the node information pane, the on/off switch follows the position and
                // runs only on a difference.
                if (errorsPaneOn != turnErrorsPaneOnOffToolStripMenuItem.Checked)
                    TurnErrorsPaneOnOff(errorsPaneOn);
            }
            else
            {
                if (_bottomSplitterVisible && reader.GetValue<int>(BrowseNodesControlPersistenceProperty.ErrorsPaneSplitter, out int bottomPosition))
                    bottomSplitter.SplitPosition = bottomPosition;
            }
            if (turnActionsPaneOnOffToolStripMenuItem.Available && reader.GetValue<bool>(BrowseNodesControlPersistenceProperty.TurnActionsPaneOnOff, out bool actionsPaneOn))
            {
                if (_options.ActionsPaneVariableWidthAllowed && reader.GetValue<int>(BrowseNodesControlPersistenceProperty.ActionsAndLegendPaneSplitter, out int actionsPosition))
                {
                    if (!turnActionsPaneOnOffToolStripMenuItem.Checked)
                    {
                        // While the actions pane is off, the position goes into the field and,
                        // with pane descriptors, also into the right pane owner. This covers both
                        // sources the getter may read from.
                        _originalActionsSplitterPosition = actionsPosition;
                        if (_usePaneDescriptors)
                            _rightPaneOwner.SetOriginalSplitPosition(_rightPane, actionsPosition);
                    }
                    else
                        actionsSplitter.SplitPosition = actionsPosition;
                }
                if (actionsPaneOn != turnActionsPaneOnOffToolStripMenuItem.Checked)
                    TurnActionsPaneOnOff(actionsPaneOn);
            }
            else
            {
                if (_actionsAndLegendSplitterVisible && reader.GetValue<int>(BrowseNodesControlPersistenceProperty.ActionsAndLegendPaneSplitter, out int actionsAndLegendPosition))
                    actionsSplitter.SplitPosition = actionsAndLegendPosition;
            }
            if (turnLegendPaneOnOffToolStripMenuItem.Available && reader.GetValue<bool>(BrowseNodesControlPersistenceProperty.TurnLegendPaneOnOff, out bool legendPaneOn))
            {
                // Legend pane: the original-or-live rule above is used again with
                // _originalLegendSplitterPosition.
                if (_options.LegendPaneVariableHeightAllowed && reader.GetValue<int>(BrowseNodesControlPersistenceProperty.LegendPaneSplitter, out int legendPosition))
                {
                    if (!turnLegendPaneOnOffToolStripMenuItem.Checked)
                        _originalLegendSplitterPosition = legendPosition;
                    else
                        legendSplitter.SplitPosition = legendPosition;
                }
                if (legendPaneOn != turnLegendPaneOnOffToolStripMenuItem.Checked)
                    TurnLegendPaneOnOff(legendPaneOn);
            }
            else
            {
                if (_legendSplitterVisible && reader.GetValue<int>(BrowseNodesControlPersistenceProperty.LegendPaneSplitter, out int legendOnlyPosition))
                    legendSplitter.SplitPosition = legendOnlyPosition;
            }
            // View modes are applied through the Set methods directly, and their result is
            // ignored. A mode that cannot be applied is therefore skipped instead of throwing, as
            // the public properties would.
            if (reader.GetValue<global::System.Windows.Forms.View>(BrowseNodesControlPersistenceProperty.NodesListViewView, out global::System.Windows.Forms.View nodesView))
                SetNodesListViewView(nodesView);
            if (reader.GetValue<global::System.Windows.Forms.View>(BrowseNodesControlPersistenceProperty.SelectedNodesListViewView, out global::System.Windows.Forms.View selectedNodesView))
                SetSelectedNodesListViewView(selectedNodesView);
            if (treePanelSplitter.Visible && reader.GetValue<int>(BrowseNodesControlPersistenceProperty.TreePaneSplitter, out int treePosition))
            {
                // The splitter may not keep the requested value, so it is read back after
                // assignment. Example: asking for 400 and reading back 250 makes the method return
                // false, and the setter then keeps the string.
                treePanelSplitter.SplitPosition = treePosition;
                if (treePanelSplitter.SplitPosition != treePosition)
                    success = false;
            }
            // The other splitter positions are assigned without checking the resulting value.
            if (listSplitter.Visible && reader.GetValue<int>(BrowseNodesControlPersistenceProperty.ListPaneSplitter, out int listPosition))
                listSplitter.SplitPosition = listPosition;
            if (_branchFilterSplitterVisible && reader.GetValue<int>(BrowseNodesControlPersistenceProperty.BranchFilterPaneSplitter, out int branchFilterPosition))
                branchFilterSplitter.SplitPosition = branchFilterPosition;
            if (_leafFilterSplitterVisible && reader.GetValue<int>(BrowseNodesControlPersistenceProperty.LeafFilterPaneSplitter, out int leafFilterPosition))
                leafFilterSplitter.SplitPosition = leafFilterPosition;
            if (_topSplitterVisible && reader.GetValue<int>(BrowseNodesControlPersistenceProperty.FormInformationPaneSplitter, out int topPosition))
                topSplitter.SplitPosition = topPosition;
            if (_selectedBottomSplitterVisible && reader.GetValue<int>(BrowseNodesControlPersistenceProperty.SelectedBottomPaneSplitter, out int selectedBottomPosition))
                selectedBottomSplitter.SplitPosition = selectedBottomPosition;
            // Search settings go to the engine only when the search box is shown and an engine
            // exists, the same condition the getter uses.
            if (_options.ShowSearchBox && _searchEngine != null && reader.GetValue<string>(BrowseNodesControlPersistenceProperty.SearchBoxSettings, out string searchBoxSettings))
                _searchEngine.UserSettingsPersistence = searchBoxSettings;
            return success;
        }

        /// <summary>
        /// Handlers are stored in the component's Events list under OkingKey rather than in a
        /// delegate field.
        /// </summary>
        [global::System.ComponentModel.DescriptionAttribute("Occurs after click on OK button. Allows validation selected nodes before the form is closed. HookFormClosing property must be set.")]
        [global::System.ComponentModel.DisplayNameAttribute("Oking")]
        public event global::System.EventHandler<BriviNex.BaseLib.Forms.Browsing.Parts.BrowseValidationEventArgs> Oking
        {
            add {
                this.Events.AddHandler(OkingKey, value);
            }
            remove {
                this.Events.RemoveHandler(OkingKey, value);
            }
        }

        /// <summary>
        /// Starts from SupportedViews and clears the Info, ActionsPane and LegendPane bits whose
        /// menu items are unchecked; any other bits pass through unchanged. Example: SupportedViews
        /// of Info|ActionsPane with the actions item unchecked gives Info alone.
        /// </summary>
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [global::System.ComponentModel.Browsable(false)]
        public BriviNex.BaseLib.Forms.Browsing.BrowseNodesFormViews CurrentViews
        {
            get
            {
                var result = SupportedViews;
                if ((result & BriviNex.BaseLib.Forms.Browsing.BrowseNodesFormViews.Info) != 0)
                {
                    if (turnNodeInformationPaneOnOffToolStripMenuItem.Checked == false)
                    {
                        result &= ~BriviNex.BaseLib.Forms.Browsing.BrowseNodesFormViews.Info;
                    }
                }
                if ((result & BriviNex.BaseLib.Forms.Browsing.BrowseNodesFormViews.ActionsPane) != 0)
                {
                    if (turnActionsPaneOnOffToolStripMenuItem.Checked == false)
                    {
                        result &= ~BriviNex.BaseLib.Forms.Browsing.BrowseNodesFormViews.ActionsPane;
                    }
                }
                if ((result & BriviNex.BaseLib.Forms.Browsing.BrowseNodesFormViews.LegendPane) != 0)
                {
                    if (turnLegendPaneOnOffToolStripMenuItem.Checked == false)
                    {
                        result &= ~BriviNex.BaseLib.Forms.Browsing.BrowseNodesFormViews.LegendPane;
                    }
                }
                return result;
            }
        }
    }
}

#pragma warning restore 1591
