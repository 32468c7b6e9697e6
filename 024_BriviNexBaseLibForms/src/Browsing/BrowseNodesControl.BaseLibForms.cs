/*
 * Handles selection counting, the OK button and selection-change detection, the branch and leaf
 * filter grids, message lookup and error reporting, and the delayed busy indicators of the
 * node-browsing control. UpdateOkButton counts the selection in whichever view is the selection
 * destination, enables OK from that count, and then asks WasSelectedNodePathsChanged whether to
 * raise the selected-paths event. Filter grids edit a clone of the node's filter, and the clone is
 * written back only through SaveFilter. Busy states are added through SetStatus. Background
 * threads sleep for a delay and then show the state on the UI thread only if its link still exists
 * and the control is still active. Delayed and cross-thread calls carry the _isActiveGuid captured
 * when they were scheduled and do nothing once it no longer matches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Control for browsing symbolic (i.e. hierarchical) data nodes.
    /// </summary>
    public partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl, IBrowseErrorsProducer
    {
        #region // Methods

        #region // OK Button

        /// <summary>
        /// Recomputes the selection count shown in the status bar and the OK button state, then
        /// raises the selected-paths event when the selection has changed. A count of -1 means the
        /// selection holds an item that may not be chosen.
        /// </summary>
        private void UpdateOkButton()
        {
            var selectedCount = 0;
            switch (GetSelectedDestinationControl())
            {
                case SelectedDestinationControl.SelectedListView:
                    selectedCount = selectedNodesListView.Items.Count;
                    break;
                case SelectedDestinationControl.ListView:
                    // In single-select mode, every selected item is checked. The first
                    // unselectable item sets the count to -1 and stops the loop, so the count
                    // cannot be 1 and OK stays disabled.
                    if (!_multiSelect)
                    {
                        foreach (ListViewItem li in nodesListView.SelectedItems)
                        {
                            if (!BrowseNodeWithParent.GetSelectable(_browseable, li, _allowedSelectedKinds, _selectableFilter))
                            {
                                selectedCount = -1;
                                break;
                            }
                            selectedCount++;
                        }
                    }
                    else
                    {
                        selectedCount = nodesListView.SelectedItems.Count;
                    }
                    break;
                // The tree has one selected node. The value is -1 or 0 before the increment, so
                // the result is 0 for an unselectable node and 1 for a selectable one.
                case SelectedDestinationControl.TreeView:
                    if (!BrowseNodeWithParent.GetSelectable(_browseable, nodesTreeView.SelectedNode, _allowedSelectedKinds, _selectableFilter))
                    {
                        selectedCount = -1;
                    }
                    selectedCount++;
                    break;
            }
            selectedCountToolStripStatusLabel.Text = string.Format(CultureInfo.CurrentCulture, _multiSelect
                                                           ? _countOfSelectedNodesTextFormat
                                                           : _countOfSelectedNodeTextFormat, selectedCount);
            // In node-identification mode only the typed text matters. Otherwise multi-select
            // needs at least one node, or allows zero when EnabledOkButtonWhenNoSelected is set
            // (the threshold becomes -1). Single-select needs exactly one node.
            if (_mode == BrowseNodesFormMode.NodeIdentification)
            {
                okButton.Enabled = !string.IsNullOrEmpty(nodeIdentificationTextBox.Text);
            }
            else
            {
                okButton.Enabled = _multiSelect
                                ? selectedCount > (_options.EnabledOkButtonWhenNoSelected ? -1 : 0)
                                : (selectedCount == 1);
            }
            if (WasSelectedNodePathsChanged())
                OnSelectedNodePathsChanged();
        }

        /// <summary>
        /// Compares the current selection with the state recorded when the event was last raised,
        /// and updates that state. It reports no change while the control is inactive. The list
        /// views compare a count plus a pending "selection changed" flag, and the tree compares
        /// full node paths.
        /// </summary>
        private bool WasSelectedNodePathsChanged()
        {
            if (_isActive)
            {
                switch (GetSelectedDestinationControl())
                {
                    case SelectedDestinationControl.SelectedListView:
                        // If the count is unchanged and zero, the pending flag is cleared without
                        // reporting, so changes among nothing selected never raise the event. If
                        // the count is unchanged and non-zero, a set flag still forces a report.
                        // For example, 2 then 2 with the flag set reports true once and clears the
                        // flag.
                        int count = GetNodePathCountFrom(selectedNodesListView.Items, _allowedSelectedKinds);
                        bool changed = (count != _eventSelectedCount);
                        if (changed)
                        {
                            _eventSelectedCount = count;
                        }
                        else if (count == 0)
                        {
                            _eventSelectedInSelectedListChanged = false;
                            return false;
                        }
                        if (_eventSelectedInSelectedListChanged)
                        {
                            changed = true;
                            _eventSelectedInSelectedListChanged = false;
                        }
                        return changed;
                    case SelectedDestinationControl.ListView:
                        bool unselectable = false;
                        // A single selected item that is not selectable counts as 0. With the
                        // previous count at 0, it then raises no event.
                        if ((!_multiSelect) && nodesListView.SelectedItems.Count == 1)
                        {
                            unselectable = !BrowseNodeWithParent.GetSelectable(_browseable, nodesListView.SelectedItems[0],
                                                                               _allowedSelectedKinds,
                                                                               _selectableFilter);
                        }
                        count = unselectable
                                    ? 0
                                    : GetNodePathCountFrom(nodesListView.SelectedItems, _allowedSelectedKinds);
                        changed = (count != _eventSelectedCount);
                        if (changed)
                        {
                            _eventSelectedCount = count;
                        }
                        else if (count == 0)
                        {
                            _eventSelectedInListChanged = false;
                            return false;
                        }
                        if (_eventSelectedInListChanged)
                        {
                            changed = true;
                            _eventSelectedInListChanged = false;
                        }
                        return changed;
                    case SelectedDestinationControl.TreeView:
                        return OldWasSelectedNodePathsChanged();
                    // No destination view is selected: a recorded non-zero count is reset to 0 and
                    // reported as a change once.
                    default:
                        if (_eventSelectedCount != 0)
                        {
                            _eventSelectedCount = 0;
                            return true;
                        }
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// Compares SelectedNodePaths with the paths saved on the previous call, and always
        /// replaces the saved list with the current paths.
        /// </summary>
        private bool OldWasSelectedNodePathsChanged()
        {
            IEnumerable<IEnumerable<object>> nodePaths = SelectedNodePaths;
            bool changed = (nodePaths.Count() != _previousSelectedNodePaths.Count);
            // With equal counts, each current path must match one saved path. A match removes the
            // saved entry, so duplicate paths are paired one to one. The first path without a
            // match ends the scan with changed = true, and a null saved entry stops the search for
            // that path.
            if (!changed)
            {
                foreach (IEnumerable<object> nodePath in nodePaths)
                {
                    changed = true;
                    for (int i = _previousSelectedNodePaths.Count, j = 0; j < i; j++)
                    {
                        IEnumerable<object> previousNodePath = _previousSelectedNodePaths[j];
                        if (previousNodePath == null)
                            break;
                        if (BrowseNodeWithParent.MatchNodePath(nodePath, previousNodePath))
                        {
                            _previousSelectedNodePaths.RemoveAt(j);
                            changed = false;
                            break;
                        }
                    }
                    if (changed)
                        break;
                }
            }
            _previousSelectedNodePaths = nodePaths.ToList();
            return changed;
        }

        #endregion


        #region // Update PresentationMetadata

        /// <summary>
        /// Rebuilds the selected-nodes list from the nodes kept in its item tags, after the browsed
        /// nodes have changed. Nodes that are no longer selectable stay listed but lose IsSelected.
        /// Items whose Tag is not a BrowseNodeWithParent are left out of the rebuilt list.
        /// </summary>
        private void UpdateSelectedNodesListAfterChangeNodes()
        {
            Collection<BrowseNodeWithParent> nodeCollection = new Collection<BrowseNodeWithParent>();
            foreach (ListViewItem listViewItem in selectedNodesListView.Items)
            {
                BrowseNodeWithParent broseNodeWithParent = listViewItem.Tag as BrowseNodeWithParent;
                if (broseNodeWithParent != null)
                {
                    if (!BrowseNodeWithParent.GetSelectable(_browseable, broseNodeWithParent, _allowedSelectedKinds, _selectableFilter))
                        broseNodeWithParent.IsSelected = false;
                    nodeCollection.Add(broseNodeWithParent);
                }
            }
            UpdateItems(selectedNodesListView, null, nodeCollection,
                        BrowseNodesFormViews.Selected, _allowedSelectedKinds, false, false, false,
                        _options.ShowNodePathInToolTip, _options.MaxErrorMessageCountInToolTipInSelectedNodesList);
        }

        #endregion // Update

        #region // Errors

        /// <summary>
        /// Reports browse errors and displays error messages.
        /// </summary>
        /// <param name="nodeWithParent">Node.</param>
        /// <param name="messages">Messages.</param>
        /// <param name="updateNodeError">Update node error.</param>
        /// <param name="isActiveGuid">A <see cref="Guid"/> value which must match when this method is
        /// invoked delayed.</param>
        private void AddError([CanBeNull] BrowseNodeWithParent nodeWithParent,
            [CanBeNull] BrowseErrorCollection messages, bool updateNodeError, Guid isActiveGuid)
        {
            // Calls scheduled under an earlier activation carry an old Guid and are dropped here,
            // both before and after being marshalled.
            if ((!_isActive) || !isActiveGuid.Equals(_isActiveGuid))
                return;

            if ((messages == null) || (messages.Count <= 0))
                return;

            // Runs itself again synchronously on the UI thread with the same arguments, so the
            // event below is always raised on the UI thread.
            if (browseErrorsControl1.InvokeRequired)
            {
                AddErrorDelegate addError = AddError;
                Invoke(addError, nodeWithParent, messages, updateNodeError, isActiveGuid);
                return;
            }

            OnBrowseErrorsEvent(new BrowseErrorsEventArgs(messages));

            // Raises the event first, then, only when asked, attaches the messages to the node
            // through AddErrorMessageForOthers.
            if (updateNodeError && nodeWithParent != null)
                nodeWithParent.AddErrorMessageForOthers(messages);
        }

        /// <summary>
        /// Resets the exception counter of the control.
        /// </summary>
        private void ResetExceptions()
        {
            // Raises the errors event with arguments that carry no messages.
            OnBrowseErrorsEvent(new BrowseErrorsEventArgs());
        }

        #endregion // Errors

        #region // BrowseError

        /// <summary>
        /// Gets the required background color of an error row by its level, based on the browse error options.
        /// </summary>
        /// <param name="level">Browse error level.</param>
        /// <returns>Color.</returns>
        public Color GetBrowseErrorBackColor(BrowseErrorLevel level)
        {
            // Exceptions and contract violations use the error color, presentation and semantics
            // data errors use the warning color, and every other level gets Color.Empty.
            switch (level)
            {
                case BrowseErrorLevel.BrowsingException:
                    return _options.ErrorBackColor;
                case BrowseErrorLevel.CodeContractViolation:
                    return _options.ErrorBackColor;
                case BrowseErrorLevel.PresentationDataError:
                    return _options.WarningBackColor;
                case BrowseErrorLevel.SemanticsDataError:
                    return _options.WarningBackColor;
            }
            return Color.Empty;
        }

        #endregion // BrowseError

        #region // Filter

        /// <summary>
        /// Enables the three branch filter buttons only while the grid is enabled and the buttons
        /// are forced on, set to be always on, or slot 0 of _filterPropertyChanged is set.
        /// UpdateFilter and SaveFilter index that same array by (int)KindIndex.
        /// </summary>
        private void UpdateBranchesFilterButtons(bool forceEnabled)
        {
            bool enable = branchesFilterPropertyGrid.Enabled &&
                          (_options.BranchesFilterButtonsAlwaysEnabled || forceEnabled || _filterPropertyChanged[0]);
            branchFilterApplyButton.Enabled = enable;
            branchFilterCancelButton.Enabled = enable;
            branchFilterDefaultButton.Enabled = enable;
        }

        /// <summary>
        /// Same rule as for the branch buttons, using slot 1 of _filterPropertyChanged and the leaf
        /// options.
        /// </summary>
        private void UpdateLeavesFilterButtons(bool forceEnabled)
        {
            bool enable = leavesFilterPropertyGrid.Enabled &&
                          (_options.LeavesFilterButtonsAlwaysEnabled || forceEnabled || _filterPropertyChanged[1]);
            leafFilterApplyButton.Enabled = enable;
            leafFilterCancelButton.Enabled = enable;
            leafFilterDefaultButton.Enabled = enable;
        }

        /// <summary>
        /// Puts the default filter of the tree node into the grid without asking to save the old
        /// one. It then refreshes the tree node with onlyApply set, so the default is applied but
        /// not stored on the node.
        /// </summary>
        private void LoadDefaultFilter([CanBeNull] PropertyGrid filterPropertyGrid, [CanBeNull] TreeNode treeNode)
        {
            UpdateFilter(filterPropertyGrid, treeNode, false, true);
            SaveFilter(filterPropertyGrid, true, false, true);
        }

        /// <summary>
        /// Loads the filter of the grid's kind for treeNode into the grid as a clone. It returns
        /// quietly when the grid is null, its Tag is not a KindIndex, or the options hide that
        /// filter.
        /// </summary>
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        private void UpdateFilter([CanBeNull] PropertyGrid filterPropertyGrid, [CanBeNull] TreeNode treeNode, bool saveOldFilter, bool loadDefault)
        {
            if (filterPropertyGrid == null) return;

            // Identify the filter.
            if (!(filterPropertyGrid.Tag is BrowseNodeWithParent.KindIndex))
            {
                return;
            }
            var filterKindIndex = (BrowseNodeWithParent.KindIndex)filterPropertyGrid.Tag;
            // Make sure the filter is visible.
            if (!(filterKindIndex == BrowseNodeWithParent.KindIndex.Leaves ? _options.ShowLeavesFilter : _options.ShowBranchesFilter))
                return;

            // Save the old filter.
            // Ask if the filter shall be saved.
            if (saveOldFilter && _filterPropertyChanged[(int) filterKindIndex])
            {
                // Asks the user about unsaved edits. On Yes, it stores them on the tree node still
                // held in _filterTreeNode, which is only replaced further down, and refreshes that
                // node only if it is expanded.
                object selobj = filterPropertyGrid.SelectedObject;
                if (selobj != null)
                {
                    DialogResult result = MessageBox.Show(
                        GetMessage(filterKindIndex == BrowseNodeWithParent.KindIndex.Leaves
                                       ? BrowseNodesTextId.SaveLeafFilterQuestion
                                       : BrowseNodesTextId.SaveBranchFilterQuestion, null),
                        Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1,
                        RightToLeft == RightToLeft.Yes ? MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign : default(MessageBoxOptions)
                        );
                    if (result == DialogResult.Yes)
                        SaveFilter(filterPropertyGrid, false, true, false);
                }

            }

            // Show the new filter.

            // Get the filter.
            object selectedObject = null;
            // The grid edits a clone, so changes reach the stored filter only through SaveFilter.
            // A filter that is not ICloneable throws, and the message names the node.
            object filterObject = BrowseNodeWithParent.GetFilter(_nodePresentation, filterKindIndex, treeNode, loadDefault, _predefinedFilters);
            // Clone the filter.
            if (filterObject != null)
            {
                var cloneable = filterObject as ICloneable;
                if (cloneable == null)
                {
                    const BrowseNodesTextId index = BrowseNodesTextId.FilterObjectNotClonable;
                    throw new InvalidOperationException(GetMessage(index, new object[] { BrowseNodeWithParent.Format(_browsePresentation, _nodePresentation,
                        treeNode, false, BrowseNodesFormViews.None) }));
                }
                selectedObject = cloneable.Clone();
            }
            // Records which tree node the grid now belongs to and marks the grid as unchanged.
            _filterTreeNode[(int)filterKindIndex] = treeNode;
            _filterPropertyChanged[(int)filterKindIndex] = false;
            filterPropertyGrid.SelectedObject = selectedObject;
        }

        /// <summary>
        /// Works on the tree node recorded for the grid's kind. It does nothing unless both the
        /// grid's object and that node's BrowseNodeWithParent exist.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SecuritySafeCritical]
        private void SaveFilter([CanBeNull] PropertyGrid filterPropertyGrid, bool applyNow, bool applyIfTreeNodeIsExpanded,
                                bool onlyApply)
        {
            if (filterPropertyGrid == null) return;

            // Identify the filter.
            if (!(filterPropertyGrid.Tag is BrowseNodeWithParent.KindIndex))
            {
                return;
            }
            var filterKindIndex = (BrowseNodeWithParent.KindIndex)filterPropertyGrid.Tag;

            // Get current tree node, and select it as new tree node.
            TreeNode treeNode = _filterTreeNode[(int)filterKindIndex];
            BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(treeNode);

            // Save the properties to the node, or to the usage information.
            if (filterPropertyGrid.SelectedObject != null && nodeWithParent != null)
            {
                // With onlyApply set, the node's stored filter and the changed flag are left as
                // they are, and only the refresh below happens.
                if (!onlyApply)
                {
                    _filterPropertyChanged[(int)filterKindIndex] = false;
                    nodeWithParent.SetFilter(filterPropertyGrid.SelectedObject, filterKindIndex);
                }
                // Refreshes the node now when applyNow is set, or when applyIfTreeNodeIsExpanded
                // is set and the node is expanded. Otherwise it calls ResetIsUpdated for that
                // filter kind instead of refreshing.
                if (applyNow || (applyIfTreeNodeIsExpanded && treeNode != null && treeNode.IsExpanded))
                    RefreshTreeNode(treeNode, false);
                else
                    nodeWithParent.ResetIsUpdated(filterKindIndex);
            }
        }

        #endregion // Filter

        #region // Display Message

        [NotNull]
        [LocalizationRequired(true)]
        private string GetMessage(BrowseNodesTextId index, [CanBeNull] object[] parameters)
        {
            // Uses this control's presentation for text lookup.
            return GetMessage(_browsePresentation, index, parameters);
        }

        /// <summary>
        /// Looks up text first from the presentation, then from the BrowsingResource strings keyed
        /// by the enum name, and finally falls back to the enum name itself. For example, an id
        /// with neither text resolves to its own name.
        /// </summary>
        [NotNull]
        [LocalizationRequired(true)]
        internal static string GetMessage([CanBeNull] IBrowsePresentation browsePresentation, BrowseNodesTextId index, [LocalizationRequired(false)] [CanBeNull] object[] parameters)
        {
            // Use standard formatting as the fallback.
            string id = index.ToString();

            string format = null;

            if (browsePresentation != null)
            {
                format = browsePresentation.GetText(index);
            }

            if (format == null && BrowsingResource.ResourceManager != null)
                // ReSharper disable once PossibleNullReferenceException
                format = BrowsingResource.ResourceManager.GetString(id) ?? id;

            if (format == null)
                format = id;

            // Without parameters the text is returned as is, so braces in it are never interpreted
            // as format items.
            if (parameters == null)
                return format;

            var result = string.Format(CultureInfo.CurrentCulture, format, parameters);
            return result;
        }

        /// <summary>
        /// Acts on the text id according to the range its enum value falls in. The checks run from
        /// the highest threshold downward, so new ids must be placed in the right range.
        /// </summary>
        [NotNull]
        [LocalizationRequired(true)]
        private string ShowMessage([CanBeNull] BrowseNodeWithParent nodeWithParent,
                                   BrowseNodesTextId index, [LocalizationRequired(false)][CanBeNull] object[] parameters)
        {
            var message = GetMessage(index, parameters);
            
            // Show the dialog.
            if (index >= BrowseNodesTextId.XMessageBox)
            {
                MessageBox.Show(message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button1,
                    RightToLeft == RightToLeft.Yes ? MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign : default(MessageBoxOptions));
                return message;
            }

            // Raise exception.
            if (index >= BrowseNodesTextId.XInvalidOperation)
            {
                throw new InvalidOperationException(message);
            }
            if (index >= BrowseNodesTextId.XNullArgument)
            {
                throw new ArgumentNullException(message);
            }

            if (index >= BrowseNodesTextId.XMessageFirst)
                throw new InvalidOperationException(message);

            // Report error.
            var errorMessages = new BrowseErrorCollection
            {
                new BrowseErrorMessage
                {
                    Parent = nodeWithParent,
                    Kind = BrowseErrorKind.Other,
                    Level = (index >= BrowseNodesTextId.XDebug) ? BrowseErrorLevel.DebugInformation : ((index >= BrowseNodesTextId.XInformation) ? BrowseErrorLevel.Information : BrowseErrorLevel.PresentationWarning),
                    Message = message,
                    Sender = this
                }
            };

            // Goes through AddError with the current Guid, so it is reported only while the
            // control is active.
            AddError(nodeWithParent, errorMessages, true, _isActiveGuid);
            return message;
        }

        #endregion // Display Message

        #region // Working Status

        /// <summary>
        /// Turns a busy state on or off for one link object, so overlapping operations with the
        /// same state are tracked separately.
        /// </summary>
        private void SetStatus(BrowseNodesControlStatus statusProperty, bool value, [CanBeNull] object link)
        {
            // Switching a state on sets it in _status at once. It reaches _statusToDisplay only
            // when the delay thread finds the link still registered, so operations shorter than
            // the delay never show any text.
            if (value)
            {
                // Add status link and status.
                var statusLink = new StatusLink {Status = statusProperty, Link = link};
                _statusLink.Add(statusLink);
                _status |= statusProperty;
                // Create thread which shows the status after a period of time.
                // Start the thread.
                var thread = new Thread(ShowStatusTextWait)
                                 {
                                     IsBackground = true
                                 };
                thread.Start(new ShowStatusTextWaitParameters(statusLink, _delayForDisplayingStatusText));
                return;
            }
            else
            {
                // Count other links with the same status => if it is zero, remove it
                int count = 0;
                int index = -1;
                for (int i = 0; i < _statusLink.Count; i++)
                {
                    StatusLink statusLink = _statusLink[i];
                    if ((statusLink != null) && (statusLink.Status == statusProperty))
                    {
                        if (statusLink.Link == link)
                            index = i;
                        else
                            count++;
                    }
                }
                if (index >= 0)
                {
                    // Stop displaying the status. The thread will terminate anytime later.
                    _statusLink.RemoveAt(index);
                }
                if (count == 0)
                {
                    _status &= ~statusProperty;
                    _statusToDisplay &= ~statusProperty;
                }
            }
            UpdateStatusText();
        }

        /// <summary>
        /// Drops every link whose state shares any bit with statusProperty, regardless of its link
        /// object, and clears those bits. It walks backward so RemoveAt does not skip entries. None
        /// does nothing.
        /// </summary>
        private void ResetStatusI(BrowseNodesControlStatus statusProperty)
        {
            if (statusProperty == BrowseNodesControlStatus.None)
                return;

            for (int i = _statusLink.Count - 1; i >= 0; i--)
            {
                StatusLink statusLink = _statusLink[i];
                // ReSharper disable once PossibleNullReferenceException
                if ((statusLink != null) && ((statusLink.Status & statusProperty) != 0))
                    _statusLink.RemoveAt(i);
            }
            _status &= ~statusProperty;
            _statusToDisplay &= ~statusProperty;

            UpdateStatusText();
        }

        /// <summary>
        /// Runs only while active. The flags enum's ToString gives names joined by ", ". Each name
        /// is replaced by the text of the id "FormStatus" plus that name when such an id exists,
        /// and kept as is otherwise.
        /// </summary>
        private void UpdateStatusText()
        {
            if (!_isActive) return;

            // Convert the value to the string.
            string[] names = _statusToDisplay.ToString().Split(new[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < names.Length; i++)
            {
                string text = null;
                string id = ("FormStatus" + names[i]);
                if (Enum.IsDefined(typeof(BrowseNodesTextId), id))
                {
                    BrowseNodesTextId textIndex;
                    if (Enum.TryParse(id, true, out textIndex))
                        text = GetMessage(textIndex, null);
                }
                if (text != null)
                    names[i] = text;
            }
            // Joins the names with the localized separator, then updates the lights and the stop
            // button, and repaints the tool strip at once instead of waiting for the message loop.
            statusToolStripStatusLabel.Text = string.Join(GetMessage(BrowseNodesTextId.FormStatusSeparator, null), names);
            UpdateStatusLights();
            UpdateStopOperationButton();
            toolStrip1.Invalidate(true);
            toolStrip1.Update();
            // Set the cursor.
            SetMouseCursor(_statusToDisplay != BrowseNodesControlStatus.None);
        }

        /// <summary>
        /// Sets the same cursor on the control and on each of its main child views, which each set
        /// their own cursor.
        /// </summary>
        private void SetMouseCursor(bool working)
        {
            Cursor newCursor = working ? Cursors.AppStarting : DefaultCursor;
            Cursor = newCursor;
            nodesTreeView.Cursor = newCursor;
            nodesListView.Cursor = newCursor;
            selectedNodesListView.Cursor = newCursor;
            branchesFilterPropertyGrid.Cursor = newCursor;
            leavesFilterPropertyGrid.Cursor = newCursor;
        }

        /// <summary>
        /// The button's Tag holds the stop item currently offered. It is kept while that item stays
        /// visible and cleared when it hides. An empty Tag takes the first visible item, checked in
        /// subtree order first.
        /// </summary>
        private void UpdateStopOperationButton()
        {
            if (!_options.ShowStopOperationButton)
            {
                stopOperationToolStripDropDownButton.Visible = false;
                return;
            }
            ToolStripMenuItem defaultItem = null;
            int count = 0;
            bool visible;
            visible = ((_statusToDisplay & BrowseNodesControlStatus.AddingSubtree) != 0);
            stopAddSubtreeToolStripMenuItem.Visible = visible;
            if (visible)
            {
                defaultItem = stopAddSubtreeToolStripMenuItem;
                count++;
            }
            else
            {
                if (stopOperationToolStripDropDownButton.Tag == stopAddSubtreeToolStripMenuItem)
                    stopOperationToolStripDropDownButton.Tag = null;
            }
            visible = ((_statusToDisplay & BrowseNodesControlStatus.AddingSelectedNodes) != 0);
            stopSetSelectedToolStripMenuItem.Visible = visible;
            if (visible)
            {
                if (defaultItem == null)
                    defaultItem = stopSetSelectedToolStripMenuItem;
                count++;
            }
            else
            {
                if (stopOperationToolStripDropDownButton.Tag == stopSetSelectedToolStripMenuItem)
                    stopOperationToolStripDropDownButton.Tag = null;
            }
            if (stopOperationToolStripDropDownButton.Tag == null)
                stopOperationToolStripDropDownButton.Tag = defaultItem;
            var menuItem = stopOperationToolStripDropDownButton.Tag as ToolStripMenuItem;
            if (menuItem != null)
            {
                stopOperationToolStripDropDownButton.Text = menuItem.Text;
                stopOperationToolStripDropDownButton.Image = menuItem.Image;
            }
            // With one running operation the button shows that item directly. With both running it
            // gets the drop-down arrow and menu. With none it is hidden.
            stopOperationToolStripDropDownButton.ShowDropDownArrow = count > 1;
            stopOperationToolStripDropDownButton.Visible = (count > 0);
            stopOperationToolStripDropDownButton.DropDown = (count > 1) ? stopOperationContextMenuStrip : null;
        }

        /// <summary>
        /// Each label's Tag caches the last busy value, so the images are only reassigned when that
        /// value changes. A Tag that is not yet a bool counts as changed.
        /// </summary>
        private void UpdateStatusLights()
        {
            if (_options.ShowStatusLights)
            {
                // Busy shows gray plus red; idle shows green plus gray.
                bool busy = _statusToDisplay != BrowseNodesControlStatus.None;
                if (!(statusLightNoBusyToolStripStatusLabel.Tag is bool) || (((bool)statusLightNoBusyToolStripStatusLabel.Tag) != busy))
                {
                    statusLightNoBusyToolStripStatusLabel.Image = (busy ? BrowsingResource.StatusLightGray : BrowsingResource.StatusLightGreen);
                    statusLightNoBusyToolStripStatusLabel.Tag = busy;
                }
                if (!(statusLightBusyToolStripStatusLabel.Tag is bool) || (((bool)statusLightBusyToolStripStatusLabel.Tag) != busy))
                {
                    statusLightBusyToolStripStatusLabel.Image = (busy ? BrowsingResource.StatusLightRed : BrowsingResource.StatusLightGray);
                    statusLightBusyToolStripStatusLabel.Tag = busy;
                }
            }
        }

        /// <summary>
        /// Runs on the background thread started by SetStatus. After the delay, it shows the state
        /// only if its link was not removed meanwhile and the control is active. It then updates
        /// the text synchronously on the UI thread.
        /// </summary>
        private void ShowStatusTextWait([NotNull] object parameters)
        {
            var statusTextWaitParameters = parameters as ShowStatusTextWaitParameters;
            if (statusTextWaitParameters == null)
                return;
            // Wait for the specified delay time.
            Thread.Sleep(statusTextWaitParameters.Delay);
            // Show the status text.
            if (_statusLink.Contains(statusTextWaitParameters.StatusLink) && IsActive)
            {
                _statusToDisplay |= statusTextWaitParameters.StatusLink.Status;
                Invoke((MethodInvoker)UpdateStatusText);
            }
        }

        /// <summary>
        /// Undoes the tree working look: it clears the flag, restores the node text, and reapplies
        /// the style saved before the working style, then drops that saved style.
        /// </summary>
        private void ResetWorkingTextInTree([NotNull] TreeNode parentTreeNode, [NotNull] BrowseNodeWithParent parentNode)
        {
            if (parentNode.TreeNodeWorking)
            {
                parentNode.TreeNodeWorking = false;
            }
            UpdateTreeNodeText(parentTreeNode, parentNode);
            if (parentNode.TreeNodeStyleBackup != null)
            {
                parentNode.TreeNodeStyleBackup.SetStyleOf(parentTreeNode, true);
                parentNode.TreeNodeStyleBackup = null;
            }
        }

        /// <summary>
        /// Runs on a background thread. The item may be a ListViewItem, a TreeNode or a Thread.
        /// After the delay it queues the matching overload on the UI thread without waiting, but
        /// only while active and under the same Guid. Each overload checks the Guid again on the UI
        /// thread.
        /// </summary>
        private void ShowWorkingMessageWait([NotNull] object parameters)
        {
            var prms = parameters as ShowWorkingMessageWaitParameters;
            if (prms == null)
                return;

            // ReSharper disable once PossibleNullReferenceException
            var listViewItem = prms.Item as ListViewItem;
            int delay = prms.Delay;
            if (listViewItem != null)
            {
                Thread.Sleep(delay);
                // Check if control is active and working => show the message.
                if (IsActive)
                {
                    Guid isActiveGuid = prms.IsActiveGuid;
                    if (isActiveGuid.Equals(_isActiveGuid))
                    {
                        BeginInvoke((MethodInvoker) (() => ShowWorkingMessage(listViewItem, prms.IsActiveGuid)));
                    }
                }
                return;
            }
            var treeNode = prms.Item as TreeNode;
            if (treeNode != null)
            {
                Thread.Sleep(delay);
                // Check if control is active and working => show the message.
                if (IsActive)
                {
                    Guid isActiveGuid = prms.IsActiveGuid;
                    if (isActiveGuid.Equals(_isActiveGuid))
                    {
                        BeginInvoke((MethodInvoker) (() => ShowWorkingMessage(treeNode, prms.IsActiveGuid)));
                    }
                }
            }
            var thread = prms.Item as Thread;
            if (thread != null)
            {
                Thread.Sleep(delay);
                // Check if control is active and working => show the message.
                if (IsActive)
                {
                    if (prms.IsActiveGuid.Equals(_isActiveGuid))
                    {
                        BeginInvoke((MethodInvoker) (() => ShowWorkingMessage(thread, prms.IsActiveGuid)));
                    }
                }
            }
        }

        /// <summary>
        /// Marks a list item as loading, using the working text format with an empty argument and
        /// the working style from the options.
        /// </summary>
        private void ShowWorkingMessage([CanBeNull] ListViewItem item, Guid isActiveGuid)
        {
            if ((!_isActive) || !isActiveGuid.Equals(_isActiveGuid))
                return;

            if (item != null)
            {
                item.Text = string.Format(CultureInfo.CurrentCulture, _listItemWorkingTextFormat, "");
                var style = new BrowseNodeStyle(item, item.ListView == null ? null : item.ListView.Font);
                style.SetStyle(_options.ListWorkingNodeAddFontStyle, FontStyle.Regular,
                               _options.ListWorkingNodeForeColor, _options.ListWorkingNodeBackColor);
                style.SetStyleOf(item, false);
            }
        }

        /// <summary>
        /// Shows the working look only for a node still updating and not yet marked working. The
        /// flag stops a second call from saving the working style over the saved original.
        /// </summary>
        private void ShowWorkingMessage([CanBeNull] TreeNode treeNode, Guid isActiveGuid)
        {
            if ((!_isActive) || !isActiveGuid.Equals(_isActiveGuid))
                return;

            BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(treeNode);
            if (treeNode != null && nodeWithParent != null && nodeWithParent.IsUpdating && !nodeWithParent.TreeNodeWorking)
            {
                nodeWithParent.TreeNodeWorking = true;
                // The style is captured before the text and colors change, so
                // ResetWorkingTextInTree can restore it.
                var style = new BrowseNodeStyle(treeNode, null);
                nodeWithParent.TreeNodeStyleBackup = style;
                treeNode.Text = String.Format(CultureInfo.CurrentCulture, _treeNodeWorkingTextFormat,
                                              nodeWithParent.TreeNodeText);
                style = new BrowseNodeStyle(treeNode, treeNode.TreeView == null ? null : treeNode.TreeView.Font);
                style.SetStyle(_options.TreeWorkingNodeAddFontStyle, FontStyle.Regular,
                               _options.TreeWorkingNodeForeColor, _options.TreeWorkingNodeBackColor);
                style.SetStyleOf(treeNode, false);
            }
        }

        /// <summary>
        /// TopItem is only used in Details and List views. In other views this returns null, and
        /// GetTopIndex returns -1.
        /// </summary>
        [CanBeNull]
        private static BrowseNodeWithParent GetTopNode([NotNull] ListView listView)
        {
            if ((listView.View != View.Details) && (listView.View != View.List))
                return null;
            return BrowseNodeWithParent.GetNodeWithParent(listView.TopItem);
        }

        /// Returns the zero-based index of the first fully visible item in the control.
        private static int GetTopIndex([NotNull] ListView listView)
        {
            if ((listView.View != View.Details) && (listView.View != View.List))
                return -1;
            if (listView.TopItem == null)
                return -1;
            return listView.TopItem.Index;
        }

        /// <summary>
        /// Ignores other views and indexes outside the item range, so a stale index after a reload
        /// is harmless.
        /// </summary>
        private static void SetTopIndex([NotNull] ListView listView, int index)
        {
            // ReSharper disable ConditionIsAlwaysTrueOrFalse
            if ((listView.View != View.Details) && (listView.View != View.List))
                return;
            // ReSharper restore ConditionIsAlwaysTrueOrFalse
            if (index >= 0 && index < listView.Items.Count)
                listView.TopItem = listView.Items[index];
        }

        /// <summary>
        /// Only the latest list-fill thread recorded in _lastListViewThread may act. Clearing the
        /// field makes the placeholder appear at most once per thread, even when the Guid check
        /// below then stops the call.
        /// </summary>
        private void ShowWorkingMessage([CanBeNull] Thread thread, Guid isActiveGuid)
        {
            if (!ReferenceEquals(_lastListViewThread, thread))
                return;

            _lastListViewThread = null;

            if ((!_isActive) || !isActiveGuid.Equals(_isActiveGuid))
                return;

            // Takes the focus and scroll position before the list is cleared, preferring values
            // saved earlier, because only the placeholder item remains afterward.
            BrowseNodeWithParent lastFocusedNode = _lastFocusedNode ?? BrowseNodeWithParent.GetNodeWithParent(nodesListView.FocusedItem);
            BrowseNodeWithParent lastTopNode = _lastTopNode ?? GetTopNode(nodesListView);
            int lastTopIndex = _lastTopIndex >= 0 ? _lastTopIndex : GetTopIndex(nodesListView);

            nodesListView.Items.Clear();
            // Reports the emptied selection before the single placeholder item is added.
            NodesListViewSelectedIndexChanged(nodesListView, true);
            ListViewItem item = nodesListView.Items.Add(_listItemWorkingTextFormat, "");
            var style = new BrowseNodeStyle(item, nodesListView.Font);
            style.SetStyle(_options.ListWorkingNodeAddFontStyle, FontStyle.Regular,
                           _options.ListWorkingNodeForeColor, _options.ListWorkingNodeBackColor);
            style.SetStyleOf(item, false);

            // Copy last values restored from the last thread.
            if (_lastFocusedNode == null)
            {
                _lastFocusedNode = lastFocusedNode;
                _lastTopNode = lastTopNode;
                _lastTopIndex = lastTopIndex;
            }
        }

        #endregion // Working Status

        #endregion // Methods
    }
}
