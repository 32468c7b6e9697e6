/*
 * Holds private helpers of the browsing control. Option changes are applied to the error panel,
 * the reset-after-show flags and the hint tooltip, and a PropertyGrid's description pane is
 * resized through reflection. BrowseChildrenJob0 asks the _browseable connector for branches,
 * leaves and has-children flags, then posts one delegate through BeginInvoke that updates the tree
 * or list view on the control's thread. Throughout, _isActive and a match between the job's
 * IsActiveGuid and _isActiveGuid decide whether work and results from a run still count. Further
 * helpers delete nodes, look up tree nodes, read texts from the presentation plug-in and collect
 * node paths from view items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.Browsing.Filtering;
using BriviNex.BaseLib.Forms.ConnectionMonitoring;
using BriviNex.BaseLib.Forms.Marking;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms.Browsing
{
    #region Class BrowseNodesControl
    /// <summary>
    /// A control that can browse and pick hierarchical information provided by an <b>IBrowseable</b> connector,
    /// via an easy graphical interface.
    /// </summary>
    [ToolboxItem(false)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Designable]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable", Justification = "BriviNex.EasyOpcGui.Forms.EasyOpcBrowseNodesControl is sufficiently designable already.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "This main-functionality class of a component. This is why there is so high coupling.")]
    public partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl, IBrowseErrorsProducer
    {
        #region Utility methods
        /// <summary>
        /// Modifies error box parameters.
        /// </summary>
        /// <param name="isTop">Is on Top?</param>
        /// <param name="isBottom">Is on bottom?</param>
        /// <param name="isBellowToolBar">Is under toolBar?</param>
        /// <param name="isAboveStatusBar">Is above statusBar?</param>
        private void OptionsChangedSetErrorBox(bool isTop, bool isBottom, bool isBellowToolBar, bool isAboveStatusBar)
        {
            // Show error panel
            exceptionPanel.Visible = _options.ShowErrorsLabel || _options.ShowErrorsBox;
            // Show splitter
            _bottomSplitterVisible = (_options.ShowErrorsLabel || _options.ShowErrorsBox) && _options.ErrorsBoxVariableHeightAllowed && !isTop && (!isBellowToolBar);
            // The splitter needs all of these: some error output is shown, resizing of the error
            // box is allowed, and the box is neither at the top nor directly below the toolbar.
            // The result is kept in _bottomSplitterVisible because the padding below reads it:
            // when the splitter is visible, the top padding is zero.
            SetVisibleAndDock(bottomSplitter, _bottomSplitterVisible, DockStyle.Bottom);
            bottomSplitter.BackColor = _options.SplitterBackColor;
            // exceptionPanel padding.
            exceptionPanel.Padding = new Padding(
                (_options.ShowToolBar && ((_options.ToolBarLocation == BrowseNodesToolBarLocation.LeftOnErrorPanel)
                || (_options.ToolBarLocation == BrowseNodesToolBarLocation.LeftOnForm))) ? 3 : _interiorPadding.Left,
                _bottomSplitterVisible ? 0 : isTop ? _interiorPadding.Top : 3,
                ShowButtons ? 3 : (_options.ShowToolBar && (_options.ToolBarLocation == BrowseNodesToolBarLocation.RightOnForm))
                ? 3 : _interiorPadding.Right,
                isBottom ? _interiorPadding.Bottom : isAboveStatusBar ? 3 : 0);
            // BrowseErrorsEvent.
            if (_options.ShowErrorsBox)
            {
                // _browseErrorControl1Added records whether the error control's handler is
                // subscribed. Without it, each options change with ShowErrorsBox set would attach
                // the handler again and every event would reach the control once per attachment.
                // Unsubscribing is likewise done only when a subscription is recorded.
                if (!_browseErrorControl1Added)
                {
                    BrowseErrorsEvent += browseErrorsControl1.ProcessBrowseErrorsEvent;
                    _browseErrorControl1Added = true;
                }
            }
            else
            {
                if (_browseErrorControl1Added)
                {
                    BrowseErrorsEvent -= browseErrorsControl1.ProcessBrowseErrorsEvent;
                    _browseErrorControl1Added = false;
                }
            }
            // browseErrorsControl1.
            browseErrorsControl1.ShowErrorsLabel = _options.ShowErrorsLabel;
            // The error label and button placement are copied on every call, even when the errors
            // box is hidden, so the error control always matches the current options.
            browseErrorsControl1.ErrorButtonsLocation = _options.ErrorButtonsLocation;
            // Stays zero when the errors box is hidden. Otherwise it holds the height the
            // exception panel must reach for the inner errors box to get the wanted height.
            int setErrorsBoxHeight = 0;
            if (_options.ShowErrorsBox)
            {
                if (_options.ErrorsBoxHeight >= 0)
                {
                    // The panel grows by the difference between the wanted and the current inner
                    // box height. Example: panel 100, option 80 and current box 60 give 100 + 80 -
                    // 60 = 120. A negative option takes the default branch below.
                    setErrorsBoxHeight = exceptionPanel.Height + _options.ErrorsBoxHeight - browseErrorsControl1.ErrorsBoxHeight;
                }
                else
                {
                    // Add 52 point for the ErrorBox area (40 of Client area + 12 of titlebar, scrollbars etc.)
                    setErrorsBoxHeight = exceptionPanel.Height + 52 - browseErrorsControl1.ErrorsBoxHeight;
                }
            }

            // Height of bottomPanel.
            int newBottomPanelHeight = Math.Max(_options.ShowErrorsBox ? bottomPanel.Height + setErrorsBoxHeight - exceptionPanel.Height : 0,
                _showButtons ? buttonsBottomPanel.Height : 0);
            // The new height is the larger of two values: the bottom panel resized by the
            // exception panel's change, and the buttons panel height when buttons are shown.
            // Example: bottom panel 150, exceptionPanel 100 and target 120 give 170; with a
            // 40-high buttons panel the result is still 170. With the errors box hidden the result
            // is the buttons height or 0. It is also used as the minimum height, so the user
            // cannot drag the panel smaller.
            bottomPanel.Height = newBottomPanelHeight;
            // MinimumSize
            bottomPanel.MinimumSize = new Size(bottomPanel.MinimumSize.Width, newBottomPanelHeight);
            // Hyperlinks.
            browseErrorsControl1.LinkClickEnabled = _options.DetectUrlsInRichTextBox;
        }

        /// <summary>
        /// OptionsChangedJobWork0 - ResetFormOptions.
        /// </summary>
        private void OptionsChangedSetResetFormOptions()
        {
            // Flags are only ORed into _resetFormAfterShow here. None is cleared, so a flag set by
            // an earlier call stays set after its option is switched off.
            if (_options.ExpandFirstLevelAfterShowForm)
            {
                // Combine settings.
                _resetFormAfterShow |= BrowseNodesResetFormOptions.ExpandFirstLevel;
            }
            if (_options.ExpandLastLevelInCurrentPathAfterShowForm)
            {
                // Combine settings.
                _resetFormAfterShow |= BrowseNodesResetFormOptions.ExpandLastLevelInCurrentPath;
            }
            if (_options.ExpandNodeOnMinimumLevelInCurrentPath)
            {
                // Combine settings.
                _resetFormAfterShow |= BrowseNodesResetFormOptions.ExpandNodeOnMinimumLevelInCurrentPath;
            }
        }

        /// <summary>
        /// OptionsChangedJobWork0 - setting HintToolTip.
        /// </summary>
        private void OptionsChangedSetHintOptions()
        {
            // Colours can be applied at any time, unlike the maximum width below.
            hintToolTip.BackColor = _options.HintBackColor;
            hintToolTip.ForeColor = _options.HintForeColor;
            // MaximumWidth. This can be set only if the handle has been created (will be if the control is hosted inside a Form).
            if (IsHandleCreated)
            {
                // The maximum width goes through a native call that needs a window handle. Before
                // the handle exists, this method does not apply the width.
                NativeMethods.SetMaximumWidth(hintToolTip, _options.HintMaximumWidth);
            }
        }

        /// <summary>
        /// Sets the description height of the specified PropertyGrid by making an ugly hack; the workaround needs to be checked for whether
        /// it still works with new versions of .NET Framework
        /// See http://www.mindfiresolutions.com/Set-the-Description-Area-Height-of-PropertyGrid-Control-Mindfire-676.php
        /// See http://www.codeproject.com/KB/cs/PropertygridDescriptionHight.aspx
        /// </summary>
        /// <param name="propertyGrid"></param>
        /// <param name="descriptionHeight"></param>
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands",
            Justification = @"Intentionally suppressed for now.")]
        private static void SetPropertyGridDescriptionHeight([NotNull] PropertyGrid propertyGrid, int descriptionHeight)
        {
            // Scans the grid's direct child controls for the description pane and the grid view.
            // It marks the pane as user-sized through a non-public field, then moves the pane's
            // top edge and shrinks the grid view by the same amount. Reflection is used because
            // these parts are not public members of PropertyGrid.
            Control docComment = null;
            Control propertyGridView = null;
            Type docCommentType = null;
            PropertyInfo linesPropertyInfo = null;

            // Check controls on PropertyGrid, if not can do anything
            foreach (Control propertyGridControl in propertyGrid.Controls)
            {
                Type propertyGridControlType = propertyGridControl.GetType();
                // The parts are matched by runtime type name, not by type, so the lookup depends
                // on how Windows Forms names its internal child controls.
                if (propertyGridControlType.Name == "DocComment")
                {
                    docCommentType = propertyGridControlType;
                    docComment = propertyGridControl;
                    // The Lines property is only checked for presence below; it is never read or
                    // set here.
                    linesPropertyInfo = docCommentType.GetProperty("Lines");
                    if (docCommentType.BaseType != null)
                    {
                        // The userSized field lives on the pane's base type. It is set to true so
                        // the pane is treated as sized by the user. If the field is not found,
                        // this step is skipped without error.
                        FieldInfo userSized = docCommentType.BaseType.GetField("userSized",
                            BindingFlags.Instance | BindingFlags.NonPublic);
                        if (userSized != null)
                        {
                            userSized.SetValue(docComment, true);
                        }
                    }
                }
                else if (propertyGridControlType.Name == "PropertyGridView")
                {
                    propertyGridView = propertyGridControl;
                }
            }
            // Without the pane, the grid view or the Lines property there is nothing to resize
            // safely, so the method returns quietly.
            if (docCommentType == null || propertyGridView == null || linesPropertyInfo == null)
            {
                return;
            }

            // Example: a request of 60 becomes 61. With a current pane height of 40, changedHeight
            // is 21. With pane top 300 and grid view top 0, the check 279 > 0 passes: the pane
            // becomes 61 high, its top moves to 279 and the grid view loses 21 pixels.
            descriptionHeight++;

            // Changes docComment position & size and last point of PropertyGridView
            int changedHeight = descriptionHeight - docComment.Height;
            // The resize runs only if the pane's new top stays below the grid view's top, so the
            // grid view never ends up with zero or negative height. A smaller request gives a
            // negative changedHeight: the pane shrinks and the grid view grows.
            if (docComment.Top - changedHeight > propertyGridView.Top)
            {
                docComment.Height = descriptionHeight;
                docComment.Top -= changedHeight;
                propertyGridView.Height -= changedHeight;
                propertyGrid.Refresh();
            }
        }

        /// <summary>
        /// <b>ListViewItem</b> of the <b>text</b> that represents no item.
        /// </summary>
        /// <param name="listView"></param>
        /// <param name="parentNode"></param>
        private void AddNoItemMessageToView([NotNull] ListView listView, [CanBeNull] BrowseNodeWithParent parentNode)
        {
            // The placeholder goes only into an empty view, so it never sits next to real items.
            if (listView.Items.Count > 0)
            {
                return;
            }

            // Check if the filter of <b>ListView</b> has been applied to <b>TreeNode</b>.
            bool isFilterApplyed = (parentNode != null)
                && parentNode.IsFilterApplied(_nodePresentation, _showListNodeKinds);
            // Create item.
            ListViewItem listViewItem = listView.Items.Add(isFilterApplyed
                ? _listItemNoItemAfterFilterTextFormat : _listItemNoItemTextFormat);
            // The placeholder uses the same font style and colours as the working item, so it
            // reads as a status line rather than a node.
            BrowseNodeStyle style = new BrowseNodeStyle(listViewItem, listView.Font);
            style.SetStyle(_options.ListWorkingNodeAddFontStyle, FontStyle.Regular,
                _options.ListWorkingNodeForeColor, _options.ListWorkingNodeBackColor);
            style.SetStyleOf(listViewItem, false);
        }

        /// <summary>
        /// Check the node has children.
        /// </summary>
        /// <param name="parentNode"></param>
        /// <returns></returns>
        private bool NodeHasChildren([CanBeNull] object parentNode)
        {
            // A null node counts as having no children, and the connector is not called.
            if (parentNode == null)
            {
                return false;
            }

            bool flag;
            IEnumerable<Exception> exceptions;
            // The connector also returns exceptions, but they are discarded here; only the flag is
            // used.
            _browseable.HasChildren(parentNode, out flag, out exceptions);

            return flag;
        }

        /// <summary>
        /// Get Cannot Be Browsed.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="force"></param>
        /// <returns></returns>
        private bool CannotBeBrowsed([CanBeNull] object obj, bool force)
        {
            // The answer is cached in the wrapper's nullable CannotBeBrowsed. With force false, a
            // cached value is returned without calling the connector; force recomputes it. An
            // object that is not a node wrapper always counts as not browsable.
            BrowseNodeWithParent currBrowseNodeWithParent = BrowseNodeWithParent.GetNodeWithParent(obj);
            if (currBrowseNodeWithParent != null)
            {
                object node = currBrowseNodeWithParent.Node;
                if (node == null)
                {
                    // A wrapper with no node is always unbrowsable. With force, its cache is reset
                    // to null instead of being set to true.
                    if (force)
                    {
                        currBrowseNodeWithParent.CannotBeBrowsed = null;
                    }
                    return true;
                }
                if (force || currBrowseNodeWithParent.CannotBeBrowsed == null)
                {
                    // The || short-circuits: a node below _minimumLevel is unbrowsable without a
                    // connector call. Example: minimum level 2 and level 1 give true directly. At
                    // level 3, the node is unbrowsable only if the connector reports no children.
                    currBrowseNodeWithParent.CannotBeBrowsed
                        = (currBrowseNodeWithParent.Level < _minimumLevel || (!NodeHasChildren(node)));
                }
                return (bool)currBrowseNodeWithParent.CannotBeBrowsed;
            }
            return true;
        }

        /// <summary>
        /// Builds the child lists for one node and posts the view update. The arguments arrive
        /// boxed as object. A wrong parameter type or a null UpdateGuid array ends the method
        /// silently. UpdateGuid[0] and UpdateGuid[1] being non-empty request branches and leaves.
        /// Connector results are gathered first; the view is changed only inside the posted
        /// delegate.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Maybe later.")]
        private void BrowseChildrenJob0([CanBeNull] object parameters)
        {
            // Get nodeInformation.
            BrowseChildrenJob0Parameters prms = parameters as BrowseChildrenJob0Parameters;
            if (prms == null)
            {
                return;
            }
            BrowseNodeWithParent nodeWithParent = prms.NodeWithParent;
            if (prms.UpdateGuid == null)
            {
                return;
            }

            if (nodeWithParent != null)
            {
                MethodInvoker setBrowseChildrenJob0Result = null;
                BrowseErrorCollection errorBranchesMessage = new BrowseErrorCollection();
                BrowseErrorCollection errorLeavesMessage = new BrowseErrorCollection();

                #region Default values
                IEnumerable<object> branches = null;
                bool[] branchHasChildren = null;
                IEnumerable<object> leaves = null;
                object node = nodeWithParent.Node;
                int level = nodeWithParent.Level;
                // Reading index 0 needs an UpdateGuid array with at least one element; the node
                // branch below also reads index 1.
                bool branchesUseCurrentPath = !prms.UpdateGuid[0].Equals(Guid.Empty);
                // Collects which kinds must be hidden in the view before new items are added.
                // Nothing is hidden unless a fetch ran while its kind had no active filter.
                BrowseNodeKinds kindsToRemove = BrowseNodeKinds.None;
                #endregion

                // A cache root, or a level below _minimumLevel, is not browsed. Its single child
                // is taken from _newCurrentPath at the same level. Example: minimum level 2 and
                // path [A, B, C]: level 0 yields {A}, level 1 yields {B}. Only at level 1 (minimum
                // - 1) is B's has-children flag asked for.
                if (nodeWithParent.IsCacheRoot || level < _minimumLevel)
                {
                    // Check Current Path.
                    if (_newCurrentPath.Count() <= level)
                    {
                        // A path shorter than or equal to the level makes the lookup impossible.
                        // The exception is thrown from this job rather than reported through the
                        // error box.
                        throw new InvalidOperationException(GetMessage(
                            BrowseNodesTextId.ErrCurrentPathIsEmptyButMinimumLevelIsPositiveTextFormat,
                            BrowseNodeWithParent.ConvertToDisplayString(_browsePresentation, _nodePresentation, _newCurrentPath),
                            _minimumLevel));
                    }
                    // Add current item of current path to Branch.
                    if (branchesUseCurrentPath)
                    {
                        // Get current item at level.
                        object currPathNode = _newCurrentPath.ElementAt(level);
                        // A null element of the current path cannot be shown as a branch, so it is
                        // rejected with an exception.
                        if (currPathNode == null)
                        {
                            throw new InvalidOperationException(GetMessage(
                                BrowseNodesTextId.ErrCurrentPathContainsNullNodeTextFormat, null));
                        }
                        // Add to Branch.
                        branches = new List<object> { currPathNode };
                        // Minimum level - get children.
                        if (level == (_minimumLevel - 1))
                        {
                            // The flag is computed only when the connector confirms the path
                            // element is a branch of this node. Otherwise branchHasChildren stays
                            // null and the added tree node gets a null (unknown) flag.
                            if (_browseable.IsBranch(node, currPathNode))
                            {
                                branchHasChildren = new[] { NodeHasChildren(currPathNode) };
                            }
                        }
                    }
                }
                else if (node != null)
                {
                    // Reading index 1 needs an UpdateGuid array of at least two elements.
                    bool leavesUseCurrentPath = !prms.UpdateGuid[1].Equals(Guid.Empty);
                    IEnumerable<Exception> exceptions;
                    // Get Branches and Leaves.
                    if ((nodeWithParent.Kinds & BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch)
                    {
                        // Get Branches only where branch node has children. Leaves will be got when selected.
                        if (!CannotBeBrowsed(nodeWithParent, branchesUseCurrentPath || leavesUseCurrentPath)
                            && nodeWithParent.Level >= _minimumLevel)
                        {
                            // Get Branches.
                            if (branchesUseCurrentPath)
                            {
                                // Before this, CannotBeBrowsed is forced to recompute whenever
                                // either kind is requested, so a stale cached answer does not
                                // block a refresh. Branches are fetched with the branch filter
                                // built from the node, the node presentation and
                                // _predefinedFilters.
                                _browseable.BrowseBranches(node,
                                    BrowseNodeWithParent.GetFilter(_nodePresentation, BrowseNodeWithParent.KindIndex.Branches,
                                    nodeWithParent, false, _predefinedFilters), out branches, out exceptions);
                                // Each slow connector call is followed by this check. Once the
                                // control is deactivated or a newer run replaces _isActiveGuid,
                                // the remaining calls are skipped. Results are then not posted,
                                // because the same check guards the BeginInvoke at the end.
                                if (_isActive && prms.IsActiveGuid.Equals(_isActiveGuid))
                                {
                                    // Need to know unbrowsable Branches.
                                    int count = branches.Count();
                                    // The flag array matches the branch count so AddTreeNode can
                                    // index it by position. If the run is cancelled midway, the
                                    // entries not yet filled stay false.
                                    branchHasChildren = new bool[count];
                                    for (int i = 0; i < count; i++)
                                    {
                                        if (_isActive && prms.IsActiveGuid.Equals(_isActiveGuid))
                                        {
                                            branchHasChildren[i] = NodeHasChildren(branches.ElementAt(i));
                                        }
                                    }
                                    // Error Messages.
                                    if (_isActive && prms.IsActiveGuid.Equals(_isActiveGuid))
                                    {
                                        // Connector exceptions become branch error messages in
                                        // errorBranchesMessage, which the posted delegate shows
                                        // later.
                                        BrowseChildrenJob0ErrorMessages(nodeWithParent, exceptions,
                                            BrowseErrorKind.Branch, errorBranchesMessage, prms.IsActiveGuid);
                                    }
                                    if (_isActive && prms.IsActiveGuid.Equals(_isActiveGuid)
                                        && !nodeWithParent.IsFilterApplied(_nodePresentation, BrowseNodeKinds.Branch))
                                    {
                                        // Existing branch items are marked for hiding only when no
                                        // branch filter is active for this node.
                                        kindsToRemove |= BrowseNodeKinds.Branch;
                                    }
                                }
                            }
                            // Get Leaves.
                            if (leavesUseCurrentPath && _isActive && prms.IsActiveGuid.Equals(_isActiveGuid))
                            {
                                // Leaves are fetched only when requested by UpdateGuid[1] and the
                                // run is still current. They use the leaf filter, not the branch
                                // filter.
                                _browseable.BrowseLeaves(node,
                                    BrowseNodeWithParent.GetFilter(_nodePresentation, BrowseNodeWithParent.KindIndex.Leaves,
                                    nodeWithParent, false, _predefinedFilters), out leaves, out exceptions);
                                // Error Messages.
                                if (_isActive && prms.IsActiveGuid.Equals(_isActiveGuid))
                                {
                                    BrowseChildrenJob0ErrorMessages(nodeWithParent, exceptions,
                                        BrowseErrorKind.Leaf, errorLeavesMessage, prms.IsActiveGuid);
                                }
                                if (_isActive && prms.IsActiveGuid.Equals(_isActiveGuid)
                                    && !nodeWithParent.IsFilterApplied(_nodePresentation, BrowseNodeKinds.Leaf))
                                {
                                    // As for branches, existing leaf items are marked for hiding
                                    // only when no leaf filter is active.
                                    kindsToRemove |= BrowseNodeKinds.Leaf;
                                }
                            }
                        }
                    }
                }

                // Last check before touching the view. If the run is stale, nothing is posted, and
                // this method leaves markers and working items as they are.
                if (_isActive && prms.IsActiveGuid.Equals(_isActiveGuid))
                {
                    if (setBrowseChildrenJob0Result == null)
                    {
                        // The delegate captures the locals gathered above and runs through
                        // BeginInvoke on the control's thread. Per kind its order is: remove
                        // markers and the working item, show and record errors, hide old items of
                        // kindsToRemove, add new items, then update the count label.
                        setBrowseChildrenJob0Result = delegate
                        {
                            #region Job0 completed.
                            // Clear inProcess images.
                            _markerManager.RemoveAll();

                            #region branches.
                            // prms.Kinds decides which half runs, independent of what was fetched.
                            // With a null branches list only the cleanup, error and hide steps
                            // happen.
                            if ((prms.Kinds & BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch)
                            {
                                // Kind of listView.
                                bool isViewTypeTreeNode = (_showListNodeKinds & BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch;
                                // Remove Working node.
                                RemoveInProcessItem(isViewTypeTreeNode ? (Control)nodesTreeView : nodesListView);
                                // Update Message.
                                ShowExceptionMessage(nodeWithParent, errorBranchesMessage);
                                // Error message
                                AddError(nodeWithParent, errorBranchesMessage, false, prms.IsActiveGuid);
                                // Remove.
                                if (!kindsToRemove.Equals(BrowseNodeKinds.None))
                                {
                                    // Hiding happens before adding, so the new items appear
                                    // without the old ones of the same kind.
                                    HideNodeInView(nodeWithParent, kindsToRemove);
                                }
                                // Add branches.
                                if (branches != null)
                                {
                                    // Only reached with a branch list; the noItem message and
                                    // count label are not updated when no branches were fetched.
                                    int count = branches.Count();

                                    // Add to TreeView.
                                    if (isViewTypeTreeNode)
                                    {
                                        // Numbering continues from the branches already under the
                                        // node. Example: 3 existing and 2 non-null new branches
                                        // get numbers 4 and 5. Null entries are skipped and use no
                                        // number; their has-children flag is still looked up by
                                        // the original index i.
                                        int branchCount = nodeWithParent.GetCountOfNodes(BrowseNodeKinds.Branch, _nodePresentation);
                                        for (int i = 0; i < count; i++)
                                        {
                                            object branch = branches.ElementAt(i);
                                            if (branch != null)
                                            {
                                                branchCount++;
                                                AddTreeNode(nodeWithParent, branch,
                                                    (branchHasChildren != null && i < branchHasChildren.Length) ? branchHasChildren[i] : (bool?)null, branchCount);
                                            }
                                        }
                                        // Add noItem message.
                                        if (branchCount == 0)
                                        {
                                            // branchCount includes the existing branches, so the
                                            // message appears only when the node has no branches
                                            // at all.
                                            AddNoItemMessageToView(nodesTreeView, nodeWithParent);
                                        }
                                    }
                                    // Add to ListView.
                                    else
                                    {
                                        // Here branches appear as list items. Both counts start
                                        // from the node's current children, and the noItem message
                                        // needs both to be zero.
                                        int branchCount = nodeWithParent.GetCountOfNodes(BrowseNodeKinds.Branch, _nodePresentation);
                                        int leafCount = nodeWithParent.GetCountOfNodes(BrowseNodeKinds.Leaf, _nodePresentation);
                                        for (int i = 0; i < count; i++)
                                        {
                                            object branch = branches.ElementAt(i);
                                            if (branch != null)
                                            {
                                                // Only branches that pass the list filter are
                                                // counted and added; false selects the branch side
                                                // of the filter.
                                                if (IsFilterApplied(branch, nodeWithParent, false))
                                                {
                                                    branchCount++;
                                                    // Create BrowseNodeWithParent for using at next step.
                                                    BrowseNodeWithParent childOnBranch = new BrowseNodeWithParent(BrowseNodeKinds.Branch,
                                                        nodeWithParent, branch, branchCount, nodeWithParent.Level + 1,
                                                        (branchHasChildren != null && i < branchHasChildren.Length) ? branchHasChildren[i] : (bool?)null);
                                                    // A new wrapper is built for each branch so the list
                                                    // item carries its parent, number, level one deeper
                                                    // and has-children flag.
                                                    AddListViewItem(nodeWithParent, childOnBranch,
                                                        _nodePresentation.GetDisplayName(childOnBranch),
                                                        _nodePresentation.GetIcon(childOnBranch), true, false);
                                                }
                                            }
                                        }
                                        // Add noItem message.
                                        if (branchCount == 0 && leafCount == 0)
                                        {
                                            AddNoItemMessageToView(nodesListView, nodeWithParent);
                                        }
                                    }
                                    // Show count.
                                    SetCountOfLabel(true);
                                }
                            }
                            #endregion branches.
                            #region Leaves
                            // Leaves are always shown in the list view, whatever the view kind
                            // chosen for branches.
                            if ((prms.Kinds & BrowseNodeKinds.Leaf) == BrowseNodeKinds.Leaf)
                            {
                                // Remove Working node.
                                RemoveInProcessItem(nodesListView);
                                // Update Message.
                                ShowExceptionMessage(nodeWithParent, errorLeavesMessage);
                                // Error message
                                AddError(nodeWithParent, errorLeavesMessage, false, prms.IsActiveGuid);
                                // Remove.
                                if (!kindsToRemove.Equals(BrowseNodeKinds.None))
                                {
                                    HideNodeInView(nodeWithParent, kindsToRemove);
                                }
                                // Add leaves.
                                if (leaves != null)
                                {
                                    int count = leaves.Count();
                                    // Numbering of leaves continues from the node's existing leaf
                                    // count, as for branches.
                                    int leafCount = nodeWithParent.GetCountOfNodes(BrowseNodeKinds.Leaf, _nodePresentation);
                                    for (int i = 0; i < count; i++)
                                    {
                                        object leaf = leaves.ElementAt(i);
                                        if (leaf != null)
                                        {
                                            // true selects the leaf side of the filter. Leaves
                                            // that fail it are not numbered.
                                            if (IsFilterApplied(leaf, nodeWithParent, true))
                                            {
                                                leafCount++;
                                                // Leaf wrappers get a null has-children flag, since
                                                // no children check is made for leaves.
                                                BrowseNodeWithParent childOnLeaf
                                                    = new BrowseNodeWithParent(BrowseNodeKinds.Leaf, nodeWithParent,
                                                    leaf, leafCount, nodeWithParent.Level + 1, null);
                                                AddListViewItem(nodeWithParent, childOnLeaf,
                                                    _nodePresentation.GetDisplayName(childOnLeaf),
                                                    _nodePresentation.GetIcon(childOnLeaf), true, false);
                                            }
                                        }
                                    }
                                    // Add noItem message.
                                    if (leafCount == 0)
                                    {
                                        // The message appears only when the node has no leaves
                                        // after filtering, counting the leaves it already had.
                                        AddNoItemMessageToView(nodesListView, nodeWithParent);
                                    }
                                    // Show count.
                                    SetCountOfLabel(false);
                                }
                            }
                            #endregion Leaves
                            #endregion Job0 completed.
                        };
                    }
                    // Run job0 completed processing on main thread.
                    BeginInvoke(setBrowseChildrenJob0Result);
                }
            }
        }

        /// <summary>
        /// Turns connector exceptions into BrowseErrorMessage entries of the given kind. Once the
        /// run becomes stale, later exceptions are skipped, but the loop still walks to the end.
        /// Null entries are ignored. A null sequence would throw at the foreach, hence the NotNull
        /// contract.
        /// </summary>
        private void BrowseChildrenJob0ErrorMessages([CanBeNull] BrowseNodeWithParent nodeWithParent,
            [NotNull] IEnumerable<Exception> exceptions, BrowseErrorKind kind,
            [NotNull] BrowseErrorCollection errorMessages, Guid isActiveGuid)
        {
            // create error message.
            foreach (var exception in exceptions)
            {
                if (_isActive && isActiveGuid.Equals(_isActiveGuid))
                {
                    if (exception != null)
                    {
                        string exceptionMessage = _browsePresentation.GetExceptionText(exception);
                        // Add item to errorMessages.
                        errorMessages.Add(new BrowseErrorMessage
                        {
                            Exception = exception,
                            Kind = kind,
                            Level = BrowseErrorLevel.BrowsingException,
                            Message = exceptionMessage,
                            Parent = nodeWithParent,
                            Sender = this
                        });
                    }
                }
            }
            // AddError is called with the whole collection even when no entry was added.
            AddError(nodeWithParent, errorMessages, false, isActiveGuid);
        }

        /// <summary>
        /// Switches to new plug-ins.
        /// </summary>
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands",
            Justification = "Does not matter here, since the caller is in the UI Thread.")]
        private void PresentationChanged()
        {
            // Switch to new BrowsePresentation plug-in if it has been changed.
            if (!ReferenceEquals(_browsePresentation, _newBrowsePresentation))
            {
                // Plug-ins are switched only when the reference changed. A null new plug-in falls
                // back to the shared default instance, so _browsePresentation and
                // _nodePresentation are never left null here.
                _browsePresentation = _newBrowsePresentation ?? DefaultBrowsePresentation.Instance;
            }
            // Switch to new NodePresentation plug-in if it has been changed.
            if (!ReferenceEquals(_nodePresentation, _newNodePresentation))
            {
                _nodePresentation = _newNodePresentation ?? DefaultNodePresentation.Instance;
            }
            // Set form icon.
            if (SetFormIconByBrowsePresentation)
            {
                // The title icon is set only when the option allows it, the plug-in supplies an
                // icon and the control sits on a form.
                BrowseIcon icon = _browsePresentation.GetIcon(BrowseNodesFormIcon.Title);
                if (icon != null && ParentForm != null)
                {
                    ParentForm.Icon = icon.ToIcon();
                }
            }
            // Set labels of components.
            SetFormLabels();
            // Set options.
            Options = Options;

            // Do not set others when inactive.
            if (!_isActive)
            {
                // Labels and options are refreshed even when inactive; reassigning Options to
                // itself above runs its setter again with the new plug-ins. Only the type
                // description update below needs an active control.
                return;
            }

            // Clear type description dictionary of each tag filter control when switch PlugIn class.
            if (_typeDescriptions != null)
            {
                // The shared type descriptions are pointed at the new plug-ins so each tag filter
                // control describes types with them.
                _typeDescriptions.SetPresentation(_browsePresentation, _nodePresentation);
            }
        }

        /// <summary>
        /// Set labels.
        /// </summary>
        private void SetFormLabels()
        {
            // Set text to components.
            foreach (BrowseNodesTextId textId in Enum.GetValues(typeof(BrowseNodesTextId)))
            {
                // Do not use _browsePresentation.GetText, because it maybe return null if not found.
                if (textId == BrowseNodesTextId.FormInformationText)
                {
                    // The information text is refreshed before GetText is asked, so it is updated
                    // even when the plug-in has no text for it.
                    UpdateFormInformation();
                    continue;
                }

                // A null text leaves the current label or stored format unchanged, so a plug-in
                // may supply only some texts.
                string text = _browsePresentation.GetText(textId);
                if (text != null)
                {
                    switch (textId)
                    {
                        // Do not update in this method. Its text change depends on the option change or formVisible state.
                        case BrowseNodesTextId.FormInformationText:
                            break;
                        case BrowseNodesTextId.Title:
                            // The title is written only when SetFormTitleByBrowsePresentation
                            // allows it and a parent form exists.
                            if (SetFormTitleByBrowsePresentation && ParentForm != null)
                            {
                                ParentForm.Text = text;
                            }
                            break;
                        case BrowseNodesTextId.FormInformationLabel:
                            formInformationLabel.Text = text;
                            break;
                        case BrowseNodesTextId.BranchFilterLabelFormat:
                            // Format texts go into the label's Tag and UpdateLabel is then run,
                            // unlike plain labels whose Text is set directly.
                            branchesFilterLabel.Tag = text;
                            UpdateLabel(branchesFilterLabel);
                            break;
                        case BrowseNodesTextId.LeafFilterLabelFormat:
                            leavesFilterLabel.Tag = text;
                            UpdateLabel(leavesFilterLabel);
                            break;
                        case BrowseNodesTextId.NodesListViewLabelFormat:
                            listLabel.Tag = text;
                            UpdateLabel(listLabel);
                            break;
                        case BrowseNodesTextId.NodesTreeLabelFormat:
                            treeLabel.Tag = text;
                            UpdateLabel(treeLabel);
                            break;
                        case BrowseNodesTextId.NodeIdentificationLabelFormat:
                            nodeIdentificationLabel.Tag = text;
                            UpdateLabel(nodeIdentificationLabel);
                            break;
                        case BrowseNodesTextId.CurrentNodeInformationLabelFormat:
                           nodeInformationLabel.Tag = text;
                            UpdateLabel(nodeInformationLabel);
                            break;
                        case BrowseNodesTextId.SelectedNodesListViewLabel:
                            selectedNodesLabel.Text = text;
                            break;
                        case BrowseNodesTextId.ExceptionsLabel:
                            browseErrorsControl1.LabelText = text;
                            break;
                         case BrowseNodesTextId.ListItemNoItemTextFormat:
                            // Stored for AddNoItemMessageToView, which adds this text to an empty
                            // view with no active filter.
                            _listItemNoItemTextFormat = text;
                            break;
                        case BrowseNodesTextId.ListItemNoItemAfterFilterTextFormat:
                            // Used by AddNoItemMessageToView when the parent node has an active
                            // filter for the shown kinds.
                            _listItemNoItemAfterFilterTextFormat = text;
                            break;
                        case BrowseNodesTextId.ListItemWorkingTextFormat:
                            // Kept in a field for the working placeholder in the list view.
                            _listItemWorkingTextFormat = text;
                            break;
                        case BrowseNodesTextId.TreeNodeWorkingTextFormat:
                            // Kept in a field for the working placeholder in the tree view.
                            _treeNodeWorkingTextFormat = text;
                            break;
                        case BrowseNodesTextId.NoErrorText:
                            browseErrorsControl1.NoErrorText = text;
                            break;
                        case BrowseNodesTextId.CountOfSelectedNodesTextFormat:
                            // Two formats are kept: one for several selected nodes (this) and one
                            // for a single selected node (below).
                            _countOfSelectedNodesTextFormat = text;
                            break;
                        case BrowseNodesTextId.CountOfSelectedNodeTextFormat:
                            _countOfSelectedNodeTextFormat = text;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Browses the leaves under the specified tree node.
        /// </summary>
        /// <param name="parentTreeNode"></param>
        /// <param name="parentTreeNodeChanged"></param>
        /// <param name="resetExceptions"></param>
        private void BrowseLeavesFrom([CanBeNull] TreeNode parentTreeNode, bool parentTreeNodeChanged, bool resetExceptions = true)
        {
            // Shortcut that browses only the kinds shown in the list, with nothing to hide, tied
            // to the current _isActiveGuid so the run is dropped if the control is reactivated.
            BrowseChildrenJob(parentTreeNode, _showListNodeKinds, false, false,
                BrowseNodeKinds.None, parentTreeNodeChanged, resetExceptions, _isActiveGuid);
        }

        /// <summary>
        /// Set the path. Runs the SetCurrentPathLine job.
        /// </summary>
        /// <param name="waitForSelect"></param>
        /// <param name="callBackPrms"></param>
        /// <param name="setCurrentPathLineGuid"></param>
        private void SetNewCurrentPath(bool waitForSelect, [CanBeNull] BrowseNodesCallBackParameters callBackPrms, Guid setCurrentPathLineGuid)
        {
            // Did not active for setting current path.
            if (!_isActiveForCurrentPath)
            {
                // While current-path setting is disabled, the request is dropped without a status
                // change.
                return;
            }

            // Check crrentPath.
            if (_newCurrentPath.Count() < _minimumLevel)
            {
                // A path shorter than _minimumLevel only produces a message here; the path is
                // still set afterwards.
                ShowMessage(null, BrowseNodesTextId.ErrCurrentPathIsEmptyButMinimumLevelIsPositiveTextFormat,
                    BrowseNodeWithParent.ConvertToDisplayString(_browsePresentation, _nodePresentation, _newCurrentPath),
                    _minimumLevel);
            }

            // A marker and the SettingCurrentPath status are set before SetPath starts.
            _markerManager.CreateMarker();
            SetStatus(BrowseNodesControlStatus.SettingCurrentPath, true, _newCurrentPath);

            // Set Current Path.
            SetPath(_newCurrentPath, _terminalNodePlace, waitForSelect,
                new EndOfSetCurrentPathCallBackParameters(_newCurrentPath, callBackPrms, _isActiveGuid,
                setCurrentPathLineGuid), setCurrentPathLineGuid, true, true);
        }

        /// <summary>
        /// Deletes selected node.
        /// </summary>
        /// <param name="control"></param>
        private void DeleteNode([CanBeNull] object control)
        {
            // The sender decides what is deleted. For a tree, the selected node. For a list, the
            // selected items, or the focused item when nothing is selected.
            TreeView nodesTree = control as TreeView;
            // Tree View.
            if (nodesTree != null)
            {
                if (nodesTree.SelectedNode != null)
                {
                    DeleteNodeInTree(nodesTree.SelectedNode);
                }
            }
            else
            {
                ListView nodesList = control as ListView;
                if (nodesList != null)
                {
                    IEnumerable<ListViewItem> itemsToDelete =
                        nodesListView.SelectedItems.Count > 0 ? nodesList.SelectedItems.Cast<ListViewItem>()
                        : new[] { nodesList.FocusedItem };
                    // The focused item may be null; DeleteNodeInListView skips null items.
                    DeleteNodeInListView(itemsToDelete);
                }
            }

            Control ctrl = control as Control;
            if (ctrl != null)
            {
                // After deleting, focus moves to the control stored in the sender's Tag, if any. A
                // sender with no such Tag leaves ActiveControl unchanged.
                ctrl = ctrl.Tag as Control;
            }
            if (ctrl != null)
            {
                ActiveControl = ctrl;
            }
        }
        /// <summary>
        /// Deletes the specified node of TreeView.
        /// </summary>
        /// <param name="treeNode"></param>
        private void DeleteNodeInTree([CanBeNull] TreeNode treeNode)
        {
            if (treeNode == null)
            {
                return;
            }
            // Only nodes that allow deletion are affected. A node is not removed directly: it is
            // flagged IsDeleted and its parent's children are browsed again for that node's kinds.
            BrowseNodeWithParent node = treeNode.Tag as BrowseNodeWithParent;
            if (node != null && node.CanDeleted)
            {
                node.IsDeleted = true;
                TreeView treeView = treeNode.TreeView;
                if (treeView != null)
                {
                    TreeNode parentNode = treeNode.Parent;
                    if (ReferenceEquals(treeNode, treeView.SelectedNode))
                    {
                        // Selection moves first to the next visible node, then the previous one,
                        // then the parent, so the view keeps a selection after the node
                        // disappears.
                        TreeNode selectNode = treeView.SelectedNode.NextVisibleNode
                            ?? treeView.SelectedNode.PrevVisibleNode ?? parentNode;
                        SelectNode(treeView, selectNode);
                    }
                    // Passing the node's kinds as kinds to remove hides the existing items before
                    // the refreshed children are added.
                    BrowseChildrenFrom(parentNode, node.Kinds, false, false,
                        node.Kinds, false, false);
                }
            }
        }
        /// <summary>
        /// Deletes the specified items of ListView.
        /// </summary>
        /// <param name="itemsToDelete"></param>
        private void DeleteNodeInListView([NotNull] IEnumerable<ListViewItem> itemsToDelete)
        {
            // Kinds of all deleted items are ORed together so one refresh covers them all.
            // Example: deleting one branch and one leaf gives Branch | Leaf and a single
            // BrowseChildrenFrom call.
            BrowseNodeKinds kindsToRemove = BrowseNodeKinds.None;
            foreach (ListViewItem item in itemsToDelete)
            {
                if (item != null)
                {
                    BrowseNodeWithParent node = item.Tag as BrowseNodeWithParent;
                    if (node != null && node.CanDeleted)
                    {
                        node.IsDeleted = true;
                        kindsToRemove |= node.Kinds;
                    }
                }
            }
            if (!kindsToRemove.Equals(BrowseNodeKinds.None))
            {
                // List items belong to the tree node selected at the time, so _selectedTreeNode
                // serves as the parent to refresh.
                BrowseChildrenFrom(_selectedTreeNode, kindsToRemove, false, false,
                    kindsToRemove, false, false);
            }
        }

        /// <summary>
        /// Find TreeNode by specified node.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="findNode"></param>
        /// <returns></returns>
        [CanBeNull] private TreeNode FindTreeNodeByNode([CanBeNull] TreeNode parent,
            [CanBeNull] BrowseNodeWithParent findNode)
        {
            // Searches only the direct children of parent, or the root nodes when parent is null.
            // A match needs the very same wrapper instance, not an equal one.
            if (findNode == null)
            {
                return null;
            }

            TreeNodeCollection nodes = parent == null ? nodesTreeView.Nodes : parent.Nodes;
            return nodes.Cast<TreeNode>().FirstOrDefault(
                treeNode => (ReferenceEquals(BrowseNodeWithParent.GetNodeWithParent(treeNode), findNode)));
        }

        /// <summary>
        /// Find TreeNode by specified node.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="node"></param>
        /// <param name="kinds"></param>
        /// <param name="canHasSelected"></param>
        /// <returns></returns>
        [CanBeNull] private TreeNode FindTreeNodeByNode([CanBeNull] TreeNode parent, [CanBeNull] object node, BrowseNodeKinds kinds, bool canHasSelected)
        {
            // Check need to get from plugIn.
            if (node == null)
            {
                // Matches the model children of the parent's wrapper, not tree nodes, through the
                // connector's MatchNode. A child must be viewable, or hold a selection when
                // canHasSelected is true, and share a kind with kinds.
                return null;
            }
            BrowseNodeWithParent parentNode = GetNodeWithParent(parent);
            if (parentNode == null)
            {
                return null;
            }
            BrowseNodeWithParent foundBranch = null;
            BrowseNodeWithParent foundLeaf = null;
            foreach (BrowseNodeWithParent childNode in parentNode.Nodes)
            {
                if (childNode != null && childNode.Node != null)
                {
                    if (childNode.CanViewed || (canHasSelected && childNode.HasSelected))
                    {
                        if ((childNode.Kinds & kinds) != 0)
                        {
                            if (_browseable.MatchNode(parentNode.Node, node, childNode.Node))
                            {
                                // Find Branch and stop.
                                if ((childNode.Kinds & BrowseNodeKinds.Branch) != 0)
                                {
                                    // The first matching branch ends the search, so a branch is
                                    // preferred over a leaf.
                                    foundBranch = childNode;
                                    break;
                                }
                                // Find Leaf.
                                // Even if more Leaves exist, the first will be saved and search will be continue, because maybe a branch will be found.
                                if ((childNode.Kinds & BrowseNodeKinds.Leaf) != 0)
                                {
                                    // foundLeaf is overwritten by each later matching leaf.
                                    // Example: children [leafA, leafB, branchC], all matching,
                                    // return branchC; children [leafA, leafB] return leafB.
                                    foundLeaf = childNode;
                                }
                            }
                        }
                    }
                }
            }
            if (foundBranch == null)
            {
                foundBranch = foundLeaf;
            }
            if (foundBranch == null)
            {
                return null;
            }
            // If the match has no tree node under parent, a new TreeNode that belongs to no tree
            // is returned with the match in its Tag, so callers always get a TreeNode for a found
            // node.
            return FindTreeNodeByNode(parent, foundBranch) ?? new TreeNode { Tag = foundBranch };
        }

        /// <summary>
        /// Both outputs start empty, so callers always get sequences. They stay empty for a null
        /// tree node, a temporary wrapper or one without a node. Otherwise the connector is asked
        /// only for the kinds requested.
        /// </summary>
        private void GetAddableTypes([CanBeNull] TreeNode treeNode,
            BrowseNodeKinds kinds, [NotNull] out IEnumerable<Type> addableBrancheTypes,
            [NotNull] out IEnumerable<Type> addableLeafTypes)
        {
            addableBrancheTypes = Enumerable.Empty<Type>();
            addableLeafTypes = Enumerable.Empty<Type>();
            if (treeNode == null)
            {
                return;
            }
            BrowseNodeWithParent nodeWithParent = treeNode.Tag as BrowseNodeWithParent;
            if (nodeWithParent != null && !nodeWithParent.IsTemporary && nodeWithParent.Node != null)
            {
                if ((kinds & BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch)
                {
                    addableBrancheTypes = _browseable.GetAddableBranchTypes(nodeWithParent.Node);
                }
                if ((kinds & BrowseNodeKinds.Leaf) == BrowseNodeKinds.Leaf)
                {
                    addableLeafTypes = _browseable.GetAddableLeafTypes(nodeWithParent.Node);
                }
            }
        }

        /// <summary>
        /// Get Selectable.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool GetSelectable([CanBeNull] object obj)
        {
            // Selection rules come from the connector, the allowed kinds and _selectableFilter,
            // all combined by the shared helper.
            return BrowseNodeWithParent.GetSelectable(_browseable, obj, _allowedSelectedKinds, _selectableFilter);
        }

        /// <summary>
        /// Get all selected array string of NodePaths
        /// </summary>
        /// <param name="items"></param>
        /// <param name="kinds"></param>
        /// <returns></returns>
        [NotNull] private static IEnumerable<IEnumerable<object>> GetNodePathsFrom(
            [NotNull] System.Collections.IEnumerable items, BrowseNodeKinds kinds)
        {
            // The foreach casts each element to ListViewItem, so a collection holding any other
            // type throws InvalidCastException. An item is taken when its kinds share any flag
            // with kinds.
            List<IEnumerable<object>> enumeratorList = new List<IEnumerable<object>>();
            foreach (ListViewItem item in items)
            {
                if ((BrowseNodeWithParent.GetKinds(item) & kinds) != 0)
                {
                    enumeratorList.Add(BrowseNodeWithParent.GetNodePath(item));
                }
            }
            return enumeratorList;
        }
        /// <summary>
        /// Get count of NodePaths.
        /// </summary>
        /// <param name="items"></param>
        /// <param name="kinds"></param>
        /// <returns></returns>
        private static int GetNodePathCountFrom([NotNull] System.Collections.IEnumerable items, BrowseNodeKinds kinds)
        {
            // Counts the same items GetNodePathsFrom would collect for the same arguments.
            int count = 0;
            foreach (ListViewItem item in items)
            {
                if ((BrowseNodeWithParent.GetKinds(item) & kinds) != 0)
                {
                    count++;
                }
            }
            return count;
        }
        /// <summary>
        /// Get all selected array of NodePaths.
        /// </summary>
        /// <param name="items"></param>
        /// <param name="kinds"></param>
        /// <returns></returns>
        [NotNull] private static IEnumerable<IEnumerable<object>> GetNodePathsFrom([CanBeNull] ListView.SelectedListViewItemCollection items, BrowseNodeKinds kinds)
        {
            // A null selection collection yields an empty list.
            List<IEnumerable<object>> enumeratorList = new List<IEnumerable<object>>();
            if (items != null)
            {
                foreach (ListViewItem item in items)
                {
                    if ((BrowseNodeWithParent.GetKinds(item) & kinds) != 0)
                    {
                        enumeratorList.Add(BrowseNodeWithParent.GetNodePath(item));
                    }
                }
            }
            return enumeratorList;
        }
        /// <summary>
        /// Get count of NodePaths.
        /// </summary>
        /// <param name="items"></param>
        /// <param name="kinds"></param>
        /// <returns></returns>
        private static int GetNodePathCountFrom([CanBeNull] ListView.SelectedListViewItemCollection items, BrowseNodeKinds kinds)
        {
            // A null selection collection counts as zero.
            int count = 0;
            if (items != null)
            {
                foreach (ListViewItem item in items)
                {
                    if ((BrowseNodeWithParent.GetKinds(item) & kinds) != 0)
                    {
                        count++;
                    }
                }
            }
            return count;
        }
        /// <summary>
        /// Get all selected array of NodePaths.
        /// </summary>
        /// <param name="treeNode"></param>
        /// <param name="kinds"></param>
        /// <returns></returns>
        [NotNull] private static IEnumerable<IEnumerable<object>> GetNodePathsFrom(
            [CanBeNull] TreeNode treeNode, BrowseNodeKinds kinds)
        {
            // A single tree node gives at most one path: one when its kinds overlap kinds,
            // otherwise an empty list.
            List<IEnumerable<object>> enumeratorList = new List<IEnumerable<object>>();
            if ((BrowseNodeWithParent.GetKinds(treeNode) & kinds) != 0)
            {
                enumeratorList.Add(BrowseNodeWithParent.GetNodePath(treeNode));
            }
            return enumeratorList;
        }
        #endregion
    }
    #endregion
}
