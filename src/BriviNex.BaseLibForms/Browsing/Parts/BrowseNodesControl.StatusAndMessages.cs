/*
 * Maps text ids to localized resource strings and routes messages by id range: to a modal error
 * box, to a thrown exception, or to the control's error collection. It also tracks busy statuses
 * and shows working placeholders. SetStatus records a StatusLink and starts a background thread
 * running ShowStatusTextWait. After a delay, that thread sets the display flag and invokes
 * UpdateStatusText on the UI thread, which refreshes the status label, lights, stop button and
 * cursor. ShowWorkingMessageWait likewise sleeps off the UI thread, then posts one of the three
 * ShowWorkingMessage overloads. Each overload checks _isActive and _isActiveGuid again, so
 * requests made before a deactivation are dropped.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Extensions;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    internal partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl, IBrowseErrorsProducer, IBrowsePresentationHost, IServiceScope, IDisposable, IBrowseNodesControlCommunication
    {
        /// <summary>
        /// A null result means the id has no resource text. Every id that does map returns the
        /// BrowsingResource property of the same name, so a new resource-backed id needs both an
        /// enum member and a case here.
        /// </summary>
        [CanBeNull]
        private static string GetStringFromResource(BrowseNodesTextId index)
        {
            switch (index)
            {
                // Ids with no case, including any added to the enum later, fall through to null
                // instead of throwing.
                default:
                    return null;

                // Everything from here down to CommandNodeDisplayNameTextFormat shares a single
                // null return, so none of these ids are read from the resources by this method.
                case BrowseNodesTextId.Title:
                case BrowseNodesTextId.NodesTreeLabelFormat:
                case BrowseNodesTextId.NodesListViewLabelFormat:
                case BrowseNodesTextId.SelectedNodesListViewLabel:
                case BrowseNodesTextId.BranchFilterLabelFormat:
                case BrowseNodesTextId.LeafFilterLabelFormat:
                case BrowseNodesTextId.NodeIdentificationLabelFormat:
                case BrowseNodesTextId.FormInformationLabel:
                case BrowseNodesTextId.CurrentNodeInformationLabelFormat:
                case BrowseNodesTextId.ExceptionsLabel:
                case BrowseNodesTextId.ActionsLabel:
                case BrowseNodesTextId.CountOfSelectedNodesTextFormat:
                case BrowseNodesTextId.CountOfSelectedNodeTextFormat:
                case BrowseNodesTextId.CountOfBranchesInListViewTextFormat:
                case BrowseNodesTextId.CountOfLeavesInListViewTextFormat:
                case BrowseNodesTextId.SelectedCountToolStripStatusLabelEnhancedTextFormat:
                case BrowseNodesTextId.TurnErrorsPaneOnOffToolStripMenuItemText:
                case BrowseNodesTextId.TurnErrorsPaneOnOffToolStripMenuItemToolTipText:
                case BrowseNodesTextId.TurnNodeInformationPaneOnOffToolStripMenuItemText:
                case BrowseNodesTextId.TurnNodeInformationPaneOnOffToolStripMenuItemToolTipText:
                case BrowseNodesTextId.TurnTreePaneOnOffToolStripMenuItemText:
                case BrowseNodesTextId.TurnTreePaneOnOffToolStripMenuItemToolTipText:
                case BrowseNodesTextId.TurnActionsPaneOnOffToolStripMenuItemText:
                case BrowseNodesTextId.TurnActionsPaneOnOffToolStripMenuItemToolTipText:
                case BrowseNodesTextId.TurnLegendPaneOnOffToolStripMenuItemText:
                case BrowseNodesTextId.TurnLegendPaneOnOffToolStripMenuItemToolTipText:

                case BrowseNodesTextId.FormInformationText:

                case BrowseNodesTextId.ListItemNoItemTextFormat:
                case BrowseNodesTextId.ListItemNoItemAfterFilterTextFormat:
                case BrowseNodesTextId.ListItemWorkingTextFormat:

                case BrowseNodesTextId.TreeNodeWorkingTextFormat:

                case BrowseNodesTextId.CommandNodeDisplayNameTextFormat:
                    return null;

                case BrowseNodesTextId.TreeNodeNotBrowseYetTextFormat:
                    return BrowsingResource.TreeNodeNotBrowseYetTextFormat;
                case BrowseNodesTextId.TreeNodeNumberOfBranchesTextFormat:
                    return BrowsingResource.TreeNodeNumberOfBranchesTextFormat;
                case BrowseNodesTextId.TreeNodeNumberOfBranchesAndLeavesTextFormat:
                    return BrowsingResource.TreeNodeNumberOfBranchesAndLeavesTextFormat;
                case BrowseNodesTextId.TreeNodeNumberOfChildrenIsUnknownTextFormat:
                    return BrowsingResource.TreeNodeNumberOfChildrenIsUnknownTextFormat;
                case BrowseNodesTextId.TreeNodeNumberOfLeavesTextFormat:
                    return BrowsingResource.TreeNodeNumberOfLeavesTextFormat;

                // This marker id carries no text. Most cases after it return resources, but the
                // level-constant ids and InvalidOperationExceptionTextFormat below still return
                // null.
                case BrowseNodesTextId.NextTextsMustBeInResource:
                    return null;

                case BrowseNodesTextId.MessageSaveOrDiscardBranchesFilterText:
                    return BrowsingResource.MessageSaveOrDiscardBranchesFilterText;
                case BrowseNodesTextId.MessageSaveOrDiscardLeavesFilterText:
                    return BrowsingResource.MessageSaveOrDiscardLeavesFilterText;

                case BrowseNodesTextId.UnknownNodeDisplayNameTextFormat:
                    return BrowsingResource.UnknownNodeDisplayNameTextFormat;
                case BrowseNodesTextId.NullNodeDisplayNameInPathText:
                    return BrowsingResource.NullNodeDisplayNameInPathText;
                case BrowseNodesTextId.NodeBrowseNameInPathTextFormat:
                    return BrowsingResource.NodeBrowseNameInPathTextFormat;
                case BrowseNodesTextId.UnknownTypeNameTextFormat:
                    return BrowsingResource.UnknownTypeNameTextFormat;
                case BrowseNodesTextId.FormStatusSeparator:
                    return BrowsingResource.FormStatusSeparator;
                case BrowseNodesTextId.FormStatusNone:
                    return BrowsingResource.FormStatusNone;
                case BrowseNodesTextId.FormStatusAddingManuallyAdded:
                    return BrowsingResource.FormStatusAddingManuallyAdded;
                case BrowseNodesTextId.FormStatusAddingSubtree:
                    return BrowsingResource.FormStatusAddingSubtree;
                case BrowseNodesTextId.FormStatusSettingCurrentPath:
                    return BrowsingResource.FormStatusSettingCurrentPath;
                case BrowseNodesTextId.FormStatusAddingSelectedNodes:
                    return BrowsingResource.FormStatusAddingSelectedNodes;
                case BrowseNodesTextId.FormStatusAddingFilters:
                    return BrowsingResource.FormStatusAddingFilters;
                case BrowseNodesTextId.NullNodeDisplayName:
                    return BrowsingResource.NullNodeDisplayName;
                case BrowseNodesTextId.NullNodeWithParentText:
                    return BrowsingResource.NullNodeWithParentText;
                case BrowseNodesTextId.AddNewNodeMenuItemTextFormat:
                    return BrowsingResource.AddNewNodeMenuItemTextFormat;
                case BrowseNodesTextId.AddNewNodeNoAddableTypeText:
                    return BrowsingResource.AddNewNodeNoAddableTypeText;

                case BrowseNodesTextId.DragAndDropTextFormatNodeSeparatorText:
                    return BrowsingResource.DragAndDropTextFormatNodeSeparatorText;
                case BrowseNodesTextId.NodeBrowseNameSeparatorInPathText:
                    return BrowsingResource.NodeBrowseNameSeparatorInPathText;

                case BrowseNodesTextId.MatchingNodesLabelText:
                    return BrowsingResource.MatchingNodesLabelText;
                case BrowseNodesTextId.NoErrorText:
                    return BrowsingResource.NoErrorText;
                // The level-constant ids carry no text of their own and return null.
                case BrowseNodesTextId.ErrSemanticsDataErrorLevelConstant:
                    return null;
                case BrowseNodesTextId.ErrSetPathTextFormat:
                    return BrowsingResource.ErrSetPathTextFormat;
                case BrowseNodesTextId.ErrSetSelectedNodeTextFormat:
                    return BrowsingResource.ErrSetSelectedNodeTextFormat;
                case BrowseNodesTextId.ErrAddNodePathTextFormat:
                    return BrowsingResource.ErrAddNodePathTextFormat;
                case BrowseNodesTextId.ErrAddNodePathBelowMinimumLevelTextFormat:
                    return BrowsingResource.ErrAddNodePathBelowMinimumLevelTextFormat;
                case BrowseNodesTextId.ErrSetPathBelowMinimumLevelTextFormat:
                    return BrowsingResource.ErrSetPathBelowMinimumLevelTextFormat;
                case BrowseNodesTextId.ErrSelectedNodeContainsUnknownNode:
                    return BrowsingResource.ErrSelectedNodeContainsUnknownNode;
                case BrowseNodesTextId.ErrAddSelectedNodePathBelowMinimumLevelTextFormat:
                    return BrowsingResource.ErrAddSelectedNodePathBelowMinimumLevelTextFormat;
                case BrowseNodesTextId.ErrAddSelectedNodePathTextFormat:
                    return BrowsingResource.ErrAddSelectedNodePathTextFormat;
                case BrowseNodesTextId.ErrSetSelectedNodeNoSelectableTextFormat:
                    return BrowsingResource.ErrSetSelectedNodeNoSelectableTextFormat;
                case BrowseNodesTextId.ErrSetSelectedNodeNoMatchParentTextFormat:
                    return BrowsingResource.ErrSetSelectedNodeNoMatchParentTextFormat;
                case BrowseNodesTextId.ErrSelectedNodeMustBeSameAsCurrentPath:
                    return BrowsingResource.ErrSelectedNodeMustBeSameAsCurrentPath;
                case BrowseNodesTextId.ErrCannotFocusLastNodeTextFormat:
                    return BrowsingResource.ErrCannotFocusLastNodeTextFormat;
                case BrowseNodesTextId.ErrCannotFocusLastNodeNoMatchPathTextFormat:
                    return BrowsingResource.ErrCannotFocusLastNodeNoMatchPathTextFormat;
                case BrowseNodesTextId.ErrSetSelectedNodeAnyErrorTextFormat:
                    return BrowsingResource.ErrSetSelectedNodeAnyErrorTextFormat;
                case BrowseNodesTextId.ErrAddNodePathForFilterTextFormat:
                    return BrowsingResource.ErrAddNodePathForFilterTextFormat;
                case BrowseNodesTextId.ErrAddNodePathForFilterBelowMinimumLevelTextFormat:
                    return BrowsingResource.ErrAddNodePathForFilterBelowMinimumLevelTextFormat;
                case BrowseNodesTextId.ErrPresentationDataErrorLevelConstant:
                    return null;
                case BrowseNodesTextId.ErrBrowsingExceptionLevelConstant:
                    return null;
                case BrowseNodesTextId.ErrCodeContractViolationLevelConstant:
                    return null;
                case BrowseNodesTextId.ErrCurrentPathIsShorterThanMinimumLevelTextFormat:
                    return BrowsingResource.ErrCurrentPathIsShorterThanMinimumLevelTextFormat;
                case BrowseNodesTextId.ErrNodePathIsShorterThanMinimumLevelTextFormat:
                    return BrowsingResource.ErrNodePathIsShorterThanMinimumLevelTextFormat;
                case BrowseNodesTextId.ErrSelectedNodePathIsShorterThanMinimumLevelTextFormat:
                    return BrowsingResource.ErrSelectedNodePathIsShorterThanMinimumLevelTextFormat;
                case BrowseNodesTextId.ErrSelectedNodePathContainsNullNodeTextFormat:
                    return BrowsingResource.ErrSelectedNodePathContainsNullNodeTextFormat;
                case BrowseNodesTextId.ErrSelectedNodePathsContainNullNodePathTextFormat:
                    return BrowsingResource.ErrSelectedNodePathsContainNullNodePathTextFormat;
                case BrowseNodesTextId.ErrNodePathsContainNullNodePathTextFormat:
                    return BrowsingResource.ErrNodePathsContainNullNodePathTextFormat;
                case BrowseNodesTextId.ErrCurrentPathContainsNullNodeTextFormat:
                    return BrowsingResource.ErrCurrentPathContainsNullNodeTextFormat;
                case BrowseNodesTextId.ErrCreateNodeReturnsNullNode:
                    return BrowsingResource.ErrCreateNodeReturnsNullNode;
                case BrowseNodesTextId.ErrCreateNodeReturnsMatchEqualsNodeTextFormat:
                    return BrowsingResource.ErrCreateNodeReturnsMatchEqualsNodeTextFormat;
                case BrowseNodesTextId.ErrCreateNodeReturnsMatchAndReferenceEqualsNodeTextFormat:
                    return BrowsingResource.ErrCreateNodeReturnsMatchAndReferenceEqualsNodeTextFormat;
                case BrowseNodesTextId.ArgumentNullExceptionTextFormat:
                    return BrowsingResource.ArgumentNullExceptionTextFormat;
                case BrowseNodesTextId.ErrCurrentPathIsNullTextFormat:
                    return BrowsingResource.ErrCurrentPathIsNullTextFormat;
                case BrowseNodesTextId.InvalidOperationExceptionTextFormat:
                    return null;
                case BrowseNodesTextId.ErrFilterMustBeCloneable:
                    return BrowsingResource.ErrFilterMustBeCloneable;
                case BrowseNodesTextId.ErrSameAddableBranchTypeAndLeafAddableType:
                    return BrowsingResource.ErrSameAddableBranchTypeAndLeafAddableType;
                case BrowseNodesTextId.ErrSelectedNodesIsMuch:
                    return BrowsingResource.ErrSelectedNodesIsMuch;
                case BrowseNodesTextId.ErrNoControlForSelectedNodes:
                    return BrowsingResource.ErrNoControlForSelectedNodes;
                case BrowseNodesTextId.ErrInvalidBrowseIconImageConversion:
                    return BrowsingResource.ErrInvalidBrowseIconImageConversion;

                case BrowseNodesTextId.MessageBoxTextFormat:
                    return BrowsingResource.MessageBoxTextFormat;
            }
        }

        /// <summary>
        /// Displays information and error messages.
        /// </summary>
        /// <returns>
        /// Message text.
        /// </returns>
        [NotNull]
        [LocalizationRequired(true)]
        private string ShowMessage(
            [CanBeNull] BrowseNodeWithParent nodeWithParent,
            BrowseNodesTextId index,
            [CanBeNull] [ItemCanBeNull, LocalizationRequired(false)] params object[] parameters)
        {
            // Performance optimization: get the message just once.
            string text = GetMessage(index, parameters);

            // The thresholds are tested from FirstErrorId downward, and the first one the id
            // reaches decides the branch. Reordering these checks would send ids to a different
            // outcome. Ids in this top range show a modal box captioned with the control's Text
            // and return the text without recording an error.
            if (index >= BrowseNodesTextId.FirstErrorId)
            {
                // The options argument is RightAlign combined with RtlReading when the control is
                // right-to-left, and 0 (no options) otherwise.
                MessageBox.Show(text, Text, MessageBoxButtons.OK, MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button1,
                    // Support right-to-left:
                    RightToLeft == RightToLeft.Yes ? MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading : 0);
                return text;
            }

            // Ids in this range abort the caller. SetErrorId tags the exception with a fixed id
            // string so it can be recognised later.
            if (index >= BrowseNodesTextId.FirstExceptionId)
            {
                throw new InvalidOperationException(text).SetErrorId("BriviNex.{4C7EA9E0}");
            }

            // This is the code-contract range; it throws ArgumentNullException built from the
            // formatted text.
            if (index >= BrowseNodesTextId.FirstCodeContractViolationId)
            {
                throw new ArgumentNullException(text).SetErrorId("BriviNex.{359616DE}");
            }

            // This is the lowest throwing range; ids below it are recorded rather than thrown.
            if (index >= BrowseNodesTextId.FirstCriticalErrorId)
            {
                throw new InvalidOperationException(text).SetErrorId("BriviNex.{95C2A0E2}");
            }

            // For all other messages, indicate a new error.
            {
                // Ids below every throwing threshold become a single BrowseErrorMessage. The level
                // is Warning at or above FirstPresentationDataErrorId, Error at or above
                // FirstSemanticsDataErrorId, and Information below that. For example, an id
                // between the semantics and presentation thresholds is recorded as an Error.
                var errors = new BrowseErrorCollection
                {
                    new BrowseErrorMessage
                    {
                        // The sender is this control and the parent is the node the message
                        // concerns, which may be null.
                        Sender = this,
                        Parent = nodeWithParent,
                        Kind = BrowseErrorKind.Other,
                        Level = (index >= BrowseNodesTextId.FirstPresentationDataErrorId)
                            ? BrowseErrorLevel.Warning
                            : (index >= BrowseNodesTextId.FirstSemanticsDataErrorId)
                                ? BrowseErrorLevel.Error : BrowseErrorLevel.Information,
                        Message = text,
                    },
                };

                // The current _isActiveGuid goes along with the error, tying it to the present
                // activation. The formatted text is returned to the caller in every non-throwing
                // branch.
                AddError_TS(nodeWithParent, errors, true, _isActiveGuid);
                return text;
            }
        }

        /// <summary>
        /// Each add stores one (status, link) pair. The status flag stays set while any pair with
        /// that status remains, so overlapping operations with different links share one flag.
        /// </summary>
        private void SetStatus(BrowseNodesControlStatus statusProperty, bool value, [CanBeNull] Object link)
        {
            // Only _status is set now. The display flag is set later by ShowStatusTextWait, and
            // only if the link is still present after the delay, so operations that end sooner
            // never flash in the status bar.
            if (value)
            {
                // Adding
                var statusLink = new StatusLink { Status = statusProperty, Link = link };
                // The same StatusLink instance is handed to the background thread, so
                // ShowStatusTextWait can tell whether this exact entry was removed in the
                // meantime.
                _statusLink.Add(statusLink);
                // _status records every active status at once, while _statusToDisplay holds only
                // those whose delay has passed.
                _status |= statusProperty;
                // Display the information after short delay
                CreateSafeBackgroundThread(ShowStatusTextWait, "BriviNex.BrowseNodesControl.ShowStatusTextWait").Start(new ShowStatusTextWaitParameters(statusLink, _delayForDisplayingStatusText));
            }
            else
            {
                // Removing
                int count = 0;
                // The scan finds the last entry matching both status and link, and counts the
                // entries with the same status but another link. Example: AddingSubtree held by
                // links A and B; removing A gives count 1, so the flag remains set.
                int remove_index = -1;
                for (int index = 0; index < _statusLink.Count; index++)
                {
                    var statusLink = _statusLink[index];
                    if (statusLink.Status == statusProperty)
                    {
                        // Link is typed object, so == here compares references, not values.
                        if (statusLink.Link == link)
                        {
                            remove_index = index;
                        }
                        else
                        {
                            // Each entry with this status but a different link keeps the status
                            // alive.
                            count++;
                        }
                    }
                }
                // When no pair matches, nothing is removed, but the flags may still be cleared
                // below if no other link holds the status.
                if (remove_index >= 0)
                    _statusLink.RemoveAt(remove_index);

                // Remove the status, if this was the last
                if (count == 0)
                {
                    // Clearing both masks drops the status from the display immediately, and the
                    // pending delayed thread will no longer find the removed link.
                    _status &= ~statusProperty;
                    _statusToDisplay &= ~statusProperty;
                }

                // Only removal refreshes the text here; additions are shown by the delayed thread.
                UpdateStatusText();
            }
        }

        /// <summary>
        /// statusProperty may combine several flags; any entry sharing at least one bit with it is
        /// discarded, whatever its link.
        /// </summary>
        private void ResetStatusI(BrowseNodesControlStatus statusProperty)
        {
            // A None mask would match no entry anyway; returning early also skips the refresh.
            if (statusProperty == BrowseNodesControlStatus.None)
                return;

            // Remove all of the statuses
            for (int index = _statusLink.Count - 1; index >= 0; index--)
            {
                // The loop walks backward so RemoveAt does not shift entries that have not been
                // visited yet.
                if ((_statusLink[index].Status & statusProperty) != 0)
                {
                    _statusLink.RemoveAt(index);
                }
            }
            // Unlike SetStatus, the flags are cleared unconditionally, even if other links held
            // them.
            _status &= ~statusProperty;
            _statusToDisplay &= ~statusProperty;

            UpdateStatusText();
        }

        /// <summary>
        /// Touches controls, so it must run on the UI thread; ShowStatusTextWait marshals it there
        /// with Invoke.
        /// </summary>
        private void UpdateStatusText()
        {
            // While inactive nothing is redrawn; the masks still change, and the next call while
            // active shows their state.
            if (!_isActive)
                return;

            // Get the enum text
            string[] parts = _statusToDisplay.ToString().Split(new[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
            // For a flags enum, ToString joins set names with ", ", which is the separator split
            // on here. Each name is prefixed with FormStatus and looked up as a text id. For
            // example, AddingSubtree becomes FormStatusAddingSubtree, and None becomes
            // FormStatusNone.
            for (int i = 0; i < parts.Length; i++)
            {
                // Try to get text from the resource database
                string text = null;
                // The lookup depends on each status name having a BrowseNodesTextId counterpart
                // spelled the same way after the prefix.
                string resourceName = "FormStatus" + parts[i];
                BrowseNodesTextId index;
                // IsDefined requires an exact, case-sensitive name match before TryParse converts
                // it, so the ignore-case flag never widens the match.
                if (Enum.IsDefined(typeof(BrowseNodesTextId), resourceName) && Enum.TryParse(resourceName, true, out index))
                    text = GetMessage(index, null);
                // When no text is found, the raw enum name is shown instead.
                if (text != null)
                    parts[i] = text;
            }
            // Display the information
            statusToolStripStatusLabel.Text = string.Join(GetMessage(BrowseNodesTextId.FormStatusSeparator, null), parts);
            // Display the status lights
            UpdateStatusLights();
            // The stop button reads the same _statusToDisplay mask, so it changes together with
            // the label.
            UpdateStopOperationButton();
            // Apply the changes
            toolStrip1.Invalidate(true);
            // Invalidate(true) marks the strip and its children for repainting, and Update paints
            // them at once, without waiting for the message queue.
            toolStrip1.Update();
            // The working cursor shows while any status is displayed, not merely pending.
            SetMouseCursor(_statusToDisplay != BrowseNodesControlStatus.None);
        }

        /// <summary>
        /// Set the mouse cursor of the control and its views.
        /// </summary>
        /// <param name="working">If true, the working cursor will be shown.</param>
        private void SetMouseCursor(bool working)
        {
            // AppStarting is the pointer-with-hourglass cursor, which still allows interaction;
            // DefaultCursor is the control's normal cursor.
            Cursor cursor = working ? Cursors.AppStarting : DefaultCursor;
            // Form
            Cursor = cursor;
            // Controls
            nodesTreeView.Cursor = cursor;
            // Each view gets the cursor set directly, since child controls keep their own Cursor
            // values.
            nodesListView.Cursor = cursor;
            selectedNodesListView.Cursor = cursor;
            branchesFilterPropertyGrid.Cursor = cursor;
            leavesFilterPropertyGrid.Cursor = cursor;
        }

        /// <summary>
        /// Show or hide, and set the text and/or image of the button for stopping an operation.
        /// </summary>
        private void UpdateStopOperationButton()
        {
            // If the display of the button is completely off, hide the button and do nothing else
            if (!_options.ShowStopOperationButton)
            {
                // With the option off, the subcommand items and Tag are left untouched.
                stopOperationToolStripDropDownButton.Visible = false;
                return;
            }

            // The first visible subcommand becomes the default, checked in this order: subtree,
            // then selected nodes. buttonsCount counts the visible subcommands. The drop-down
            // button's Tag remembers which subcommand the button face shows.
            ToolStripMenuItem menuItemToShow = null;
            int buttonsCount = 0;
            // Add subtree
            bool addingSubtree = (_statusToDisplay & BrowseNodesControlStatus.AddingSubtree) != 0;
            // Hiding a menu item also removes it from the drop-down when both are listed.
            stopAddSubtreeToolStripMenuItem.Visible = addingSubtree;
            if (addingSubtree)
            {
                // Subtree is checked first, so it becomes the default when both operations run.
                menuItemToShow = stopAddSubtreeToolStripMenuItem;
                buttonsCount++;
            }
            else
            {
                // Clear memory of last used subcommand, if this is about to become hidden
                if (stopOperationToolStripDropDownButton.Tag == stopAddSubtreeToolStripMenuItem)
                    stopOperationToolStripDropDownButton.Tag = null;
            }
            // Add selected nodes
            bool addingSelectedNodes = (_statusToDisplay & BrowseNodesControlStatus.AddingSelectedNodes) != 0;
            // Same pattern as the subtree item: show the item while its status is displayed.
            stopSetSelectedToolStripMenuItem.Visible = addingSelectedNodes;
            if (addingSelectedNodes)
            {
                // This only fills the default if subtree did not already claim it.
                if (menuItemToShow == null)
                    menuItemToShow = stopSetSelectedToolStripMenuItem;
                buttonsCount++;
            }
            else
            {
                // Clear memory of last used subcommand, if this is about to become hidden
                if (stopOperationToolStripDropDownButton.Tag == stopSetSelectedToolStripMenuItem)
                    stopOperationToolStripDropDownButton.Tag = null;
            }
            // Expand the only one, if no memory of what to display
            if (stopOperationToolStripDropDownButton.Tag == null)
                stopOperationToolStripDropDownButton.Tag = menuItemToShow;
            // Show the button display of the remembered menu item, if any
            var stopOperationToolStripMenuItem = stopOperationToolStripDropDownButton.Tag as ToolStripMenuItem;
            // The Tag is null only when no subcommand is visible, and then the button face keeps
            // its previous text and image.
            if (stopOperationToolStripMenuItem != null)
            {
                // Copy text and image from the menu item to the actual button
                stopOperationToolStripDropDownButton.Text = stopOperationToolStripMenuItem.Text;
                // Example: only selected nodes are being added, so count is 1. The Tag becomes
                // stopSetSelected and the button copies that item's text and image without an
                // arrow.
                stopOperationToolStripDropDownButton.Image = stopOperationToolStripMenuItem.Image;
            }
            // Show the arrow only if both subcommands must be displayed
            stopOperationToolStripDropDownButton.ShowDropDownArrow = buttonsCount > 1;
            // With both statuses off the button hides, and the Tag was cleared above.
            stopOperationToolStripDropDownButton.Visible = buttonsCount > 0;
            // Set the dropdown menu, if the arrow shows (an empty one otherwise: Mono's DropDown setter takes no null)
            stopOperationToolStripDropDownButton.DropDown = (buttonsCount > 1) ? stopOperationContextMenuStrip : _noStopOperationDropDown;
        }

        /// <summary>
        /// An empty drop-down assigned whenever fewer than two subcommands show, so the DropDown
        /// property never receives null.
        /// </summary>
        [NotNull]
        private readonly ToolStripDropDown _noStopOperationDropDown = new ToolStripDropDownMenu();

        /// <summary>
        /// Does nothing when ShowStatusLights is off. Otherwise it keeps two lights in step with
        /// busy: green-and-gray when idle, gray-and-red when busy.
        /// </summary>
        private void UpdateStatusLights()
        {
            if (_options.ShowStatusLights)
            {
                bool busy = (_statusToDisplay != BrowseNodesControlStatus.None);

                {
                    // Each label's Tag caches the busy value its image was last drawn for. On the
                    // first call the Tag is not a bool, so the image is always set.
                    bool statusLightNoBusyDoSetNewImage = true;
                    {
                        var oldBusyTag = statusLightNoBusyToolStripStatusLabel.Tag;
                        // A stored bool lets the image assignment be skipped when busy has not
                        // changed, avoiding needless repaints.
                        if (oldBusyTag is bool)
                        {
                            var oldBusy = (bool)oldBusyTag;
                            statusLightNoBusyDoSetNewImage = (oldBusy != busy);
                        }
                    }
                    if (statusLightNoBusyDoSetNewImage)
                    {
                        // The no-busy light is green when idle and gray when busy.
                        statusLightNoBusyToolStripStatusLabel.Image = busy ? BrowsingResource.StatusLightGray : BrowsingResource.StatusLightGreen;
                        statusLightNoBusyToolStripStatusLabel.Tag = busy;
                    }
                }

                {
                    // The busy light uses the same caching through its own Tag.
                    bool statusLightBusyDoSetNewImage = true;
                    {
                        var oldBusyTag = statusLightBusyToolStripStatusLabel.Tag;
                        if (oldBusyTag is bool)
                        {
                            var oldBusy = (bool)oldBusyTag;
                            statusLightBusyDoSetNewImage = (oldBusy != busy);
                        }
                    }
                    if (statusLightBusyDoSetNewImage)
                    {
                        // The busy light is red when busy and gray when idle, the reverse of the
                        // other light.
                        statusLightBusyToolStripStatusLabel.Image = busy ? BrowsingResource.StatusLightRed : BrowsingResource.StatusLightGray;
                        statusLightBusyToolStripStatusLabel.Tag = busy;
                    }
                }
            }
        }

        /// <summary>
        /// Wait and display (if the operation has not been cancelled).
        /// </summary>
        private void ShowStatusTextWait([NotNull] object parameters)
        {
            // Runs on the thread started by SetStatus; any other parameter type is silently
            // ignored.
            var parms = parameters as ShowStatusTextWaitParameters;
            if (parms == null)
                return;
            // This blocks only this background thread, never the UI thread.
            Thread.Sleep(parms.Delay);
            // The link is missing if SetStatus or ResetStatusI removed it during the sleep. The
            // status then ends without ever being displayed.
            if (_statusLink.Contains(parms.StatusLink) && IsActive)
            {
                // The display flag is set from the background thread before the UI thread is
                // involved.
                _statusToDisplay |= parms.StatusLink.Status;
                // Note: this has to be invoked, otherwise it will not operate
                Invoke((MethodInvoker)UpdateStatusText);
            }
        }

        /// <summary>
        /// Finish working inside tree control, return the original text.
        /// </summary>
        private void ResetWorkingTextInTree([NotNull] TreeNode parentTreeNode, [NotNull] BrowseNodeWithParent parentNode)
        {
            // The working flag must be cleared first, because UpdateTreeNodeText leaves the text
            // alone while TreeNodeWorking is true.
            if (parentNode.TreeNodeWorking)
                parentNode.TreeNodeWorking = false;
            // This restores the normal text, or the text with child counts, in place of the
            // working text.
            UpdateTreeNodeText(parentTreeNode, parentNode);

            // Reset the style
            if (parentNode.TreeNodeStyleBackup != null)
            {
                // The backup is restored and then dropped, so a second reset does not apply a
                // stale style again.
                parentNode.TreeNodeStyleBackup.SetStyleOf(parentTreeNode, true, true);
                parentNode.TreeNodeStyleBackup = null;

                // Called only when a backup existed.
                SetSpecialStyle(parentTreeNode, null);
            }
        }

        /// <summary>
        /// Wait, then show the working message (if still active).
        /// </summary>
        private void ShowWorkingMessageWait([NotNull] object parameters)
        {
            // Dispatches on the runtime type of Item: ListViewItem, TreeNode or Thread, each
            // handled by the matching ShowWorkingMessage overload. Any other type does nothing.
            var prms = parameters as ShowWorkingMessageWaitParameters;
            if (prms == null)
                return;
            int delay = prms.Delay;
            var objectToWaitFor = prms.Item;

            // ListViewItem
            {
                // Each branch sleeps for the delay, then checks both activity and that the
                // activation guid still matches, so requests from an earlier activation are
                // dropped.
                var item = objectToWaitFor as ListViewItem;
                if (item != null)
                {
                    Thread.Sleep(delay);
                    // This check runs on the background thread; the target overload repeats it on
                    // the UI thread because state can change before the posted call runs.
                    if (IsActive && prms.IsActiveGuid.Equals(_isActiveGuid))
                    {
                        // BeginInvoke posts without waiting, so this thread ends immediately.
                        BeginInvoke((MethodInvoker)(() => ShowWorkingMessage(item, prms.IsActiveGuid)));
                    }
                    return;
                }
            }

            // TreeNode
            {
                // A tree node gets the same sleep, check and post as a list item.
                var treeNode = objectToWaitFor as TreeNode;
                if (treeNode != null)
                {
                    Thread.Sleep(delay);
                    if (IsActive && prms.IsActiveGuid.Equals(_isActiveGuid))
                    {
                        BeginInvoke((MethodInvoker)(() => ShowWorkingMessage(treeNode, prms.IsActiveGuid)));
                    }
                    return;
                }
            }

            // Thread
            var thread = objectToWaitFor as Thread;
            // The thread here only identifies which list refresh the request belongs to; see the
            // overload that takes a Thread.
            if (thread != null)
            {
                Thread.Sleep(delay);
                if (IsActive && prms.IsActiveGuid.Equals(_isActiveGuid))
                {
                    BeginInvoke((MethodInvoker)(() => ShowWorkingMessage(thread, prms.IsActiveGuid)));
                }
            }
        }

        /// <summary>
        /// Start working inside list control.
        /// </summary>
        private void ShowWorkingMessage([CanBeNull] ListViewItem item, Guid isActiveGuid)
        {
            // A guid from an earlier activation makes this call a no-op.
            if (!_isActive || !isActiveGuid.Equals(_isActiveGuid))
                return;
            if (item != null)
            {
                // The working format is filled with an empty string, so any placeholder shows
                // nothing.
                item.Text = string.Format(CultureInfo.CurrentCulture, _listItemWorkingTextFormat, "");
                // When the item is not attached to a list view, null is passed for the font.
                var itemStyle = new BrowseNodeStyle(item, (item.ListView != null) ? item.ListView.Font : null);
                // The colors and extra font style come from _options; the final Color.Empty is
                // passed unchanged.
                itemStyle.SetStyle(_options.ListWorkingNodeAddFontStyle, FontStyle.Regular,
                    _options.ListWorkingNodeForeColor, _options.ListWorkingNodeBackColor, Color.Empty);
                itemStyle.SetStyleOf(item, false, false);
            }
        }

        /// <summary>
        /// Start working, mark the node in the tree.
        /// </summary>
        private void ShowWorkingMessage([CanBeNull] TreeNode treeNode, Guid isActiveGuid)
        {
            // Same activation guard as the list-item overload.
            if (!_isActive || !isActiveGuid.Equals(_isActiveGuid))
                return;
            var nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(treeNode);
            // The node is marked only while it is updating and not already marked, so repeated
            // calls never wrap the working format around itself.
            if (treeNode != null && nodeWithParent != null && nodeWithParent.IsUpdating && !nodeWithParent.TreeNodeWorking)
            {
                // With the flag set, UpdateTreeNodeText skips this node, keeping the working text
                // until ResetWorkingTextInTree clears it.
                nodeWithParent.TreeNodeWorking = true;
                // The original TreeNodeText is placed inside the working format, so the node name
                // stays visible.
                treeNode.Text = string.Format(CultureInfo.CurrentCulture, _treeNodeWorkingTextFormat, nodeWithParent.TreeNodeText);
                // SetSpecialStyle receives the same arguments on every call from this overload.
                SetSpecialStyle(treeNode, false, true, false, null);
            }
        }

        /// <summary>
        /// Get the top node from a (maybe) non-editable list view.
        /// </summary>
        /// <returns>TopNode.</returns>
        [CanBeNull]
        private static BrowseNodeWithParent GetTopNode([NotNull] ListView listView)
        {
            // The top item is read only in Details or List view; other views yield null.
            View view = listView.View;
            if (view == View.Details || view == View.List)
                return BrowseNodeWithParent.GetNodeWithParent(listView.TopItem);
            return null;
        }

        /// <summary>
        /// Get the top index from a (maybe) non-editable list view.
        /// </summary>
        /// <returns>TopIndex.</returns>
        private static int GetTopIndex([NotNull] ListView listView)
        {
            // The result is -1 in other views or when there is no top item.
            View view = listView.View;
            if (view == View.Details || view == View.List)
                return listView.TopItem?.Index ?? -1;
            return -1;
        }

        /// <summary>
        /// Set the top index in a (maybe) non-editable list view.
        /// </summary>
        private static void SetTopIndex([NotNull] ListView listView, int index)
        {
            // Out-of-range indexes and other views are ignored, so a stale saved index cannot
            // throw here.
            View view = listView.View;
            if (view == View.Details || view == View.List)
            {
                if (index >= 0 && index < listView.Items.Count)
                    listView.TopItem = listView.Items[index];
            }
        }

        /// <summary>
        /// Start working inside list view.
        /// </summary>
        private void ShowWorkingMessage([CanBeNull] Thread thread, Guid isActiveGuid)
        {
            // Ignore messages no longer needed
            if (_lastListViewThread != thread)
                return;
            // Only the latest list-view thread passes. Clearing it means a second post for the
            // same thread is ignored, and this happens even when the activity check below then
            // fails.
            _lastListViewThread = null;
            // Check activity
            if (!_isActive || !isActiveGuid.Equals(_isActiveGuid))
                return;
            // Save state
            BrowseNodeWithParent lastFocusedNode = _lastFocusedNode ?? BrowseNodeWithParent.GetNodeWithParent(nodesListView.FocusedItem);
            // Values saved earlier take precedence over the current view. Repeated working
            // displays therefore keep the position from before the first one.
            BrowseNodeWithParent lastTopNode = _lastTopNode ?? GetTopNode(nodesListView);
            // A saved index of -1 means nothing was saved.
            int lastTopIndex = (_lastTopIndex >= 0) ? _lastTopIndex : GetTopIndex(nodesListView);
            // The old items are copied before clearing so OnRemovedOrAddedItems can report them as
            // removed.
            var previousList = nodesListView.Items.ToArray();
            // Hack to eliminate problems with refreshing an already selected node
            OnViewChanged(BrowseNodeViewEventArgs.BrowseNodeEvent.BeginUpdate);
            nodesListView.Items.Clear();
            // The removal is reported against the currently selected tree node; null stands for
            // the added items.
            OnRemovedOrAddedItems(_selectedTreeNode, previousList, null);
            // The selection handler runs after clearing, so the empty selection takes effect
            // before the placeholder appears.
            NodesListViewSelectedIndexChanged(nodesListView, true, true);
            // Changes
            var item = nodesListView.Items.Add(string.Format(CultureInfo.CurrentCulture, _listItemWorkingTextFormat, ""), "");
            var itemStyle = new BrowseNodeStyle(item, nodesListView.Font);
            itemStyle.SetStyle(_options.ListWorkingNodeAddFontStyle, FontStyle.Regular,
                _options.ListWorkingNodeForeColor, _options.ListWorkingNodeBackColor, Color.Empty);
            itemStyle.SetStyleOf(item, false, false);
            // State is stored only when none is saved, so the view position from before the first
            // working display survives later ones.
            if (_lastFocusedNode == null)
            {
                _lastFocusedNode = lastFocusedNode;
                _lastTopNode = lastTopNode;
                _lastTopIndex = lastTopIndex;
            }
            // Hack to eliminate problems with refreshing an already selected node
            OnViewChanged(BrowseNodeViewEventArgs.BrowseNodeEvent.EndUpdate);
        }

        /// <summary>
        /// Update the text of a tree node.
        /// </summary>
        private void UpdateTreeNodeText([CanBeNull] TreeNode treeNode, [CanBeNull] BrowseNodeWithParent nodeWithParent)
        {
            // Without a tree node there is nothing to update.
            if (treeNode == null)
                return;
            // When no node is given, it is recovered from the tree node.
            if (nodeWithParent == null)
                nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(treeNode);
            // Nodes showing the working text are left alone, which keeps the placeholder until
            // ResetWorkingTextInTree clears the flag.
            if (nodeWithParent == null || nodeWithParent.TreeNodeWorking)
                return;
            // With child counts off, the plain TreeNodeText is used, or "" when it is null.
            // Otherwise the helper formats the text and is told whether the tree node already has
            // child nodes.
            treeNode.Text = !_options.ShowNumberOfChildrenInNodesTree
                ? nodeWithParent.TreeNodeText ?? ""
                : GetTreeNodeTextWithNumberOfChildrenThatAreViewed(_browsePresentation, nodeWithParent, treeNode.Nodes.Count > 0);
        }
    }
}
