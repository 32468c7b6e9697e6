/*
 * Re-applies the shared _options settings to the browse control's layout. It sets the tab order of
 * nested panels one container at a time, and it sets the visibility, padding and heights of the
 * selected-nodes list, the node identification pane, the errors pane and the OK/Cancel strip. It
 * picks an allowed view for each list view and adds the post-show expand flags. It also holds
 * helpers that resize a PropertyGrid description pane through reflection and put a placeholder row
 * into an empty list. Other helpers work out whether a node has child branches or leaves, caching
 * the result on the node, and wrap a thread start in ActionExtension.SafeInvoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing.Parts;

[ToolboxItem(false)]
[DesignableAttribute]
[DisplayName("Browse Nodes Control")]
[Description("A control for browsing and selecting a node.")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl, IBrowseErrorsProducer, IBrowsePresentationHost, IServiceScope, IDisposable, IBrowseNodesControlCommunication
{
    /// <summary>
    /// Each block starts from GetMaxTabIndex over one container's children and hands out
    /// consecutive values with ++, so the listed controls follow one another in that order. Only
    /// the tree view's TabStop depends on showTree.
    /// </summary>
    private void OptionsChangedSetTabOrder_MiddlePanel(bool showTree)
    {
        int maxTabIndex = GetMaxTabIndex(middlePanel.Controls.Cast<Control>());
        // The toolbar helper returns 1 when the toolbar sits at the given place and 0 otherwise,
        // and adding that skips the index it took. Example: a maximum of 5 with the toolbar
        // LeftOnTree gives toolStrip1 6 and middlePanel 7; with it elsewhere, middlePanel gets 6.
        maxTabIndex += OptionsChangedSetTabOrderToolBar(maxTabIndex, BrowseNodesToolBarLocation.LeftOnTree);
        middlePanel.TabIndex = ++maxTabIndex;
        maxTabIndex += OptionsChangedSetTabOrderToolBar(maxTabIndex, BrowseNodesToolBarLocation.RightOnList);
        treePanel.TabIndex = ++maxTabIndex;
        listPanel.TabIndex = ++maxTabIndex;
        selectedButtonsPanel.TabIndex = ++maxTabIndex;
        // When the selected list is not on the right, its panel is numbered inside
        // selectedBottomPanel by OptionsChangedSetTabOrder_SelectedBottomPanel instead.
        if (_options.SelectedListBoxOnRight)
            selectedNodesPanel.TabIndex = ++maxTabIndex;

        maxTabIndex = GetMaxTabIndex(treePanel.Controls.Cast<Control>());
        // A Top filter comes before the tree and a Bottom filter after the tree's top panel. For
        // any other location branchesFilterPanel keeps the TabIndex it already had.
        if (_options.BranchesFilterLocation == BrowseNodesFilterLocation.Top)
            branchesFilterPanel.TabIndex = ++maxTabIndex;
        nodesTreeView.TabIndex = ++maxTabIndex;
        treeTopPanel.TabIndex = ++maxTabIndex;
        if (_options.BranchesFilterLocation == BrowseNodesFilterLocation.Bottom)
            branchesFilterPanel.TabIndex = ++maxTabIndex;
        // The tree keeps its tab position but is skipped by Tab when showTree is false.
        nodesTreeView.TabStop = showTree;

        maxTabIndex = GetMaxTabIndex(branchesFilterPanel.Controls.Cast<Control>());
        branchesFilterPropertyGrid.TabIndex = ++maxTabIndex;
        branchFilterTopPanel.TabIndex = ++maxTabIndex;

        maxTabIndex = GetMaxTabIndex(branchFilterTopPanel.Controls.Cast<Control>());
        branchesFilterLabel.TabIndex = ++maxTabIndex;
        branchFilterApplyButton.TabIndex = ++maxTabIndex;
        branchFilterCancelButton.TabIndex = ++maxTabIndex;
        branchFilterDefaultButton.TabIndex = ++maxTabIndex;

        maxTabIndex = GetMaxTabIndex(listPanel.Controls.Cast<Control>());
        // Same placement rule as the branches filter: Top before the list view, Bottom after
        // listTopPanel.
        if (_options.LeavesFilterLocation == BrowseNodesFilterLocation.Top)
            leavesFilterPanel.TabIndex = ++maxTabIndex;
        nodesListView.TabIndex = ++maxTabIndex;
        listTopPanel.TabIndex = ++maxTabIndex;
        if (_options.LeavesFilterLocation == BrowseNodesFilterLocation.Bottom)
            leavesFilterPanel.TabIndex = ++maxTabIndex;

        maxTabIndex = GetMaxTabIndex(leavesFilterPanel.Controls.Cast<Control>());
        leavesFilterPropertyGrid.TabIndex = ++maxTabIndex;
        leafFilterTopPanel.TabIndex = ++maxTabIndex;

        maxTabIndex = GetMaxTabIndex(leafFilterTopPanel.Controls.Cast<Control>());
        leavesFilterLabel.TabIndex = ++maxTabIndex;
        leafFilterApplyButton.TabIndex = ++maxTabIndex;
        leafFilterCancelButton.TabIndex = ++maxTabIndex;
        leafFilterDefaultButton.TabIndex = ++maxTabIndex;

        // The information label and box are numbered here only when the pane sits in the list
        // panel; otherwise OptionsChangedSetTabOrder_NodePanel numbers them inside
        // nodeInformationPanel.
        if (_options.NodeInformationPaneInListPanel)
        {
            maxTabIndex = GetMaxTabIndex(listBottomPanel.Controls.Cast<Control>());
            nodeInformationLabel.TabIndex = ++maxTabIndex;
            nodeInformationRtfPanel.TabIndex = ++maxTabIndex;
        }

        maxTabIndex = GetMaxTabIndex(panel1.Controls.Cast<Control>());
        addButton.TabIndex = ++maxTabIndex;
        addSubtreeButton.TabIndex = ++maxTabIndex;
        removeButton.TabIndex = ++maxTabIndex;

        maxTabIndex = GetMaxTabIndex(selectedNodesPanel.Controls.Cast<Control>());
        selectedNodesListView.TabIndex = ++maxTabIndex;
        selectedTopPanel.TabIndex = ++maxTabIndex;
    }

    /// <summary>
    /// Completes the tab order for the layout with the selected list below; the panel numbering is
    /// the counterpart of the right-hand case in the middle panel.
    /// </summary>
    private void OptionsChangedSetTabOrder_SelectedBottomPanel()
    {
        if (!_options.SelectedListBoxOnRight)
        {
            int maxTabIndex = GetMaxTabIndex(selectedBottomPanel.Controls.Cast<Control>());
            selectedButtonsTopPanel.TabIndex = ++maxTabIndex;
            selectedNodesPanel.TabIndex = ++maxTabIndex;
        }

        // The second add/remove button set is numbered whichever side the selected list is on.
        int maxTabIndex2 = GetMaxTabIndex(selectedButtons2Panel.Controls.Cast<Control>());
        add2Button.TabIndex = ++maxTabIndex2;
        addSubtree2Button.TabIndex = ++maxTabIndex2;
        remove2Button.TabIndex = ++maxTabIndex2;
    }

    private void OptionsChangedSetTabOrder_NodePanel()
    {
        int maxTabIndex = GetMaxTabIndex(nodePanel.Controls.Cast<Control>());
        // As in the middle panel, an added 1 means toolStrip1 took the next index before
        // nodeInformationPanel.
        maxTabIndex += OptionsChangedSetTabOrderToolBar(maxTabIndex, BrowseNodesToolBarLocation.LeftOnNodeInformationPanel);
        nodeInformationPanel.TabIndex = ++maxTabIndex;
        nodeIdentificationPanel.TabIndex = ++maxTabIndex;
        // The count is not added here because maxTabIndex is reassigned from GetMaxTabIndex before
        // it is read again.
        OptionsChangedSetTabOrderToolBar(maxTabIndex, BrowseNodesToolBarLocation.RightOnNodeInformationPanel);

        if (!_options.NodeInformationPaneInListPanel)
        {
            maxTabIndex = GetMaxTabIndex(nodeInformationPanel.Controls.Cast<Control>());
            nodeInformationLabel.TabIndex = ++maxTabIndex;
            nodeInformationRtfPanel.TabIndex = ++maxTabIndex;
        }

        maxTabIndex = GetMaxTabIndex(nodeInformationPanel.Controls.Cast<Control>());
        nodeIdentificationLabel.TabIndex = ++maxTabIndex;
        nodeIdentificationTextBox.TabIndex = ++maxTabIndex;
    }

    private void OptionsChangedSetTabOrder_BottomPanel()
    {
        int maxTabIndex = GetMaxTabIndex(bottomPanel.Controls.Cast<Control>());
        maxTabIndex += OptionsChangedSetTabOrderToolBar(maxTabIndex, BrowseNodesToolBarLocation.LeftOnErrorPanel);
        exceptionPanel.TabIndex = ++maxTabIndex;
        buttonsPanel.TabIndex = ++maxTabIndex;

        maxTabIndex = GetMaxTabIndex(buttonsPanel.Controls.Cast<Control>());
        maxTabIndex += OptionsChangedSetTabOrderToolBar(maxTabIndex, BrowseNodesToolBarLocation.TopOnButtonPanel);
        buttonsBottomPanel.TabIndex = ++maxTabIndex;

        maxTabIndex = GetMaxTabIndex(buttonsBottomPanel.Controls.Cast<Control>());
        okButton.TabIndex = ++maxTabIndex;
        cancelButton.TabIndex = ++maxTabIndex;
    }

    /// <summary>
    /// Sets toolStrip1 to tabIndex + 1 only when the configured location equals the one asked for.
    /// The caller must add the returned count itself, since tabIndex is a copy.
    /// </summary>
    private int OptionsChangedSetTabOrderToolBar(int tabIndex, BrowseNodesToolBarLocation location)
    {
        if (_options.ToolBarLocation == location)
        {
            toolStrip1.TabIndex = ++tabIndex;
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Applies the selected-list options and, when the list is shown below, moves its panel into
    /// selectedBottomPanel and sizes that panel. The isTop, isBottom, isBellowToolBar and
    /// isAboveStatusBar flags only steer the splitter and padding choices.
    /// </summary>
    private void OptionsChangedSetSelectedListView(bool showSelectedListOnRight, bool showSelectedListOnBelow, bool isTop, bool isBottom, bool isBellowToolBar, bool isAboveStatusBar)
    {
        selectedNodesListView.HeaderStyle = _options.SelectedHeaderStyle;
        selectedNodesListView.SmallImageList = _options.ShowImagesInNodesList ? selectedSmallImageList : null;
        selectedNodesListView.LargeImageList = _options.ShowImagesInNodesList ? selectedLargeImageList : null;
        selectedNodesLabel.Visible = _options.ShowSelectedNodesListLabel;
        selectedTopPanel.Visible = _options.ShowSelectedNodesListLabel || _options.ShowSelectedNodesListViewButton;
        // A bitwise or, so the panel shows when either placement flag is set.
        selectedNodesPanel.Visible = showSelectedListOnRight | showSelectedListOnBelow;
        addSubtreeButton.Visible = _options.ShowAddSubtreeButton;
        addSubtree2Button.Visible = _options.ShowAddSubtreeButton;
        AllowedSelectedKinds = _options.AllowedSelectableKinds;
        addSubtreeButton.ImageKey = _options.AddSubtreeIconIndex0Or1 == 0 ? "AddSubtreeArrow" : "AddSubtree";
        addSubtree2Button.ImageKey = _options.AddSubtreeIconIndex0Or1 == 0 ? "AddSubtreeArrowBellow" : "AddSubtreeBellow";
        // The & binds tighter than &&, so the splitter needs variable height allowed and the below
        // placement, and must be neither at the top nor right below the toolbar.
        _selectedBottomSplitterVisible = _options.SelectedListVariableHeightAllowed & showSelectedListOnBelow && !isTop && !isBellowToolBar;
        SetVisibleAndDock(selectedBottomSplitter, _selectedBottomSplitterVisible, DockStyle.Bottom);
        selectedBottomSplitter.BackColor = _options.SplitterBackColor;
        SetVisibleAndDock(selectedBottomPanel, showSelectedListOnBelow, DockStyle.Bottom);
        if (showSelectedListOnBelow)
        {
            // The parent check moves the panel only the first time; later calls leave it in place.
            if (!object.ReferenceEquals(selectedNodesPanel.Parent, selectedBottomPanel))
                selectedBottomPanel.Controls.Add(selectedNodesPanel);

            // In WinForms the z-order of docked siblings sets the order in which they are laid
            // out.
            selectedNodesPanel.BringToFront();
            // Left is 3 beside a form-left toolbar, else the interior padding. Top is 0 under a
            // visible splitter, the interior top at the top, else 3. Right is 0 with the actions
            // pane, 3 beside a form-right toolbar, else the interior right. Bottom is the interior
            // bottom at the bottom, 3 above the status bar, else 0.
            selectedNodesPanel.Padding = new Padding(_options is { ShowToolBar: true, ToolBarLocation: BrowseNodesToolBarLocation.LeftOnForm } ? 3 : _interiorPadding.Left, _selectedBottomSplitterVisible ? 0 : isTop ? _interiorPadding.Top : 3, _options.ShowActionsPane ? 0 : _options is { ShowToolBar: true, ToolBarLocation: BrowseNodesToolBarLocation.RightOnForm } ? 3 : _interiorPadding.Right, isBottom ? _interiorPadding.Bottom : isAboveStatusBar ? 3 : 0);
            // Changes the panel height by the gap between the list view and
            // SelectedListBoxMinimumHeight. Example: panel 150, list view 120, minimum 100 gives
            // 150 + 100 - 120 = 130.
            int bottomPanelHeight = selectedBottomPanel.Height + _options.SelectedListBoxMinimumHeight - selectedNodesListView.Height;
            selectedBottomPanel.Height = bottomPanelHeight;
            // The same height becomes the panel's minimum, the splitter's MinSize and its split
            // position, so the list starts at its minimum and the splitter cannot drag it smaller.
            selectedBottomPanel.MinimumSize = selectedBottomPanel.MinimumSize with { Height = bottomPanelHeight };
            selectedBottomSplitter.MinSize = bottomPanelHeight;
            selectedBottomSplitter.SplitPosition = bottomPanelHeight;
        }

        // The stop-add-subtree image matches the direction of the list: a right-hand variant or a
        // below variant.
        stopAddSubtreeToolStripMenuItem.Image = image16List.Images[showSelectedListOnRight ? "StopAddSubtree" : "StopAddSubtreeBellow"];
        stopSetSelectedToolStripMenuItem.Image = image16List.Images["StopOperation"];
        // The tooltip setting returned through value is stored with the error colour and
        // message-count limit for the selected list's tooltips.
        SetToolTips(selectedNodesListView, _options.SelectedListNodeToolTips, out var value);
        _selectedNodesListToolTipStyle = new BrowseNodesToolTipStyle(_options.ErrorMessageColorInToolTipInSelectedNodesList, _options.MaxErrorMessageCountInToolTipInSelectedNodesList, value);
    }

    /// <summary>
    /// Walks five views in a fixed order: Tile, SmallIcon, List, LargeIcon, Details. value ends as
    /// the last allowed one, and currentViewAllowed turns true if the list's current view matches
    /// any allowed view.
    /// </summary>
    private void OptionsChangedSetListViewView(bool showList)
    {
        int allowedViewCount = 0;
        View value = View.Details;
        bool currentViewAllowed = false;
        if (showList)
        {
            if (_options.ListAllowViewTile)
            {
                allowedViewCount++;
                value = View.Tile;
            }

            // After a view that is not allowed, value still holds the previous allowed view, so
            // the repeated test adds nothing new; the count check keeps the default Details from
            // counting before anything is allowed.
            if (allowedViewCount > 0 && value == nodesListView.View)
                currentViewAllowed = true;

            if (_options.ListAllowViewSmallIcon)
            {
                allowedViewCount++;
                value = View.SmallIcon;
            }

            if (allowedViewCount > 0 && value == nodesListView.View)
                currentViewAllowed = true;

            if (_options.ListAllowViewList)
            {
                allowedViewCount++;
                value = View.List;
            }

            if (allowedViewCount > 0 && value == nodesListView.View)
                currentViewAllowed = true;

            if (_options.ListAllowViewLargeIcon)
            {
                allowedViewCount++;
                value = View.LargeIcon;
            }

            if (allowedViewCount > 0 && value == nodesListView.View)
                currentViewAllowed = true;

            if (_options.ListAllowViewDetails)
            {
                allowedViewCount++;
                value = View.Details;
            }

            if (allowedViewCount > 0 && value == nodesListView.View)
                currentViewAllowed = true;
        }

        // With nothing allowed, or with showList false, the view is left alone. Example: List and
        // SmallIcon allowed while showing Details gives count 2, and the view switches to List.
        if (allowedViewCount > 0 && !currentViewAllowed)
            nodesListView.View = value;

        // The view switch button appears only when there is more than one view to choose from.
        listViewsCheckBox.Visible = allowedViewCount > 1 && _options.ShowListViewButton;
    }

    /// <summary>
    /// Same algorithm as OptionsChangedSetListViewView, applied to the selected-nodes list and its
    /// own options.
    /// </summary>
    private void OptionsChangedSetSelectedListViewView(bool showSelectedList)
    {
        int allowedViewCount = 0;
        View value = View.Details;
        bool currentViewAllowed = false;
        if (showSelectedList)
        {
            if (_options.SelectedListAllowViewTile)
            {
                allowedViewCount++;
                value = View.Tile;
            }

            if (allowedViewCount > 0 && value == selectedNodesListView.View)
                currentViewAllowed = true;

            if (_options.SelectedListAllowViewSmallIcon)
            {
                allowedViewCount++;
                value = View.SmallIcon;
            }

            if (allowedViewCount > 0 && value == selectedNodesListView.View)
                currentViewAllowed = true;

            if (_options.SelectedListAllowViewList)
            {
                allowedViewCount++;
                value = View.List;
            }

            if (allowedViewCount > 0 && value == selectedNodesListView.View)
                currentViewAllowed = true;

            if (_options.SelectedListAllowViewLargeIcon)
            {
                allowedViewCount++;
                value = View.LargeIcon;
            }

            if (allowedViewCount > 0 && value == selectedNodesListView.View)
                currentViewAllowed = true;

            if (_options.SelectedListAllowViewDetails)
            {
                allowedViewCount++;
                value = View.Details;
            }

            if (allowedViewCount > 0 && value == selectedNodesListView.View)
                currentViewAllowed = true;
        }

        if (allowedViewCount > 0 && !currentViewAllowed)
            selectedNodesListView.View = value;

        selectedListViewsCheckBox.Visible = allowedViewCount > 1 && _options.ShowSelectedNodesListViewButton;
    }

    /// <summary>
    /// The pane shows only in NodeIdentification mode with the label or the box enabled. The result
    /// is returned so the caller can use the same visibility.
    /// </summary>
    private bool OptionsChangedSetNodeIdentificationPanel(bool isTop, bool isBottom, bool isAboveStatusBar)
    {
        bool nodeIdentificationPanelVisible = _mode == BrowseNodesFormMode.NodeIdentification && (_options.ShowNodeIdentificationLabel || _options.ShowNodeIdentificationBox);
        nodeIdentificationPanel.Visible = nodeIdentificationPanelVisible;
        // The left and right padding shrink to 3 beside a toolbar on that side, whether the
        // toolbar is on this panel or on the form. Top and bottom follow the same rules as the
        // selected list.
        nodeIdentificationPanel.Padding = new Padding(_options is { ShowToolBar: true, ToolBarLocation: BrowseNodesToolBarLocation.LeftOnNodeInformationPanel or BrowseNodesToolBarLocation.LeftOnForm } ? 3 : _interiorPadding.Left, isTop ? _interiorPadding.Top : 3, _options is { ShowToolBar: true, ToolBarLocation: BrowseNodesToolBarLocation.RightOnNodeInformationPanel or BrowseNodesToolBarLocation.RightOnForm } ? 3 : _interiorPadding.Right, isBottom ? _interiorPadding.Bottom : isAboveStatusBar ? 3 : 0);
        nodeIdentificationLabel.Visible = _options.ShowNodeIdentificationLabel;
        nodeIdentificationTextBox.Visible = _options.ShowNodeIdentificationBox;
        return nodeIdentificationPanelVisible;
    }

    /// <summary>
    /// Lays out OK and Cancel from the right with 3-pixel gaps. Example: both 75 wide with a 3
    /// margin gives a panel width of 3 + 75 + 3 + 75 + 3 = 159.
    /// </summary>
    private void OptionsChangedSetButtonsPanel()
    {
        int rightMargin = _options is { ShowToolBar: true, ToolBarLocation: BrowseNodesToolBarLocation.RightOnForm } ? 3 : _interiorPadding.Right;
        buttonsPanel.Width = 3 + okButton.Width + 3 + cancelButton.Width + rightMargin;
        // Cancel is placed from buttonsBottomPanel's width and OK just left of it, so the two stay
        // right-aligned.
        cancelButton.Location = cancelButton.Location with { X = buttonsBottomPanel.Width - cancelButton.Width - rightMargin };
        okButton.Location = okButton.Location with { X = cancelButton.Location.X - okButton.Width - 3 };
    }

    private void OptionsChangedSetErrorBox(bool showErrorBoxPane, bool isTop, bool isBottom, bool isBellowToolBar, bool isAboveStatusBar)
    {
        exceptionPanel.Visible = showErrorBoxPane;
        // The errors splitter needs the label or the box shown, variable height allowed, and a
        // position neither at the top nor right below the toolbar.
        _bottomSplitterVisible = (_options.ShowErrorsLabel || _options.ShowErrorsBox) && _options.ErrorsBoxVariableHeightAllowed && !isTop && !isBellowToolBar;
        SetVisibleAndDock(bottomSplitter, _bottomSplitterVisible, DockStyle.Bottom);
        bottomSplitter.BackColor = _options.SplitterBackColor;
        // Right padding is 3 when the buttons show beside it, 0 with the actions pane, 3 beside a
        // form-right toolbar, and otherwise the interior right.
        exceptionPanel.Padding = new Padding(_options is { ShowToolBar: true, ToolBarLocation: BrowseNodesToolBarLocation.LeftOnErrorPanel or BrowseNodesToolBarLocation.LeftOnForm } ? 3 : _interiorPadding.Left, _bottomSplitterVisible ? 0 : isTop ? _interiorPadding.Top : 3, ShowButtons ? 3 : _options.ShowActionsPane ? 0 : _options is { ShowToolBar: true, ToolBarLocation: BrowseNodesToolBarLocation.RightOnForm } ? 3 : _interiorPadding.Right, isBottom ? _interiorPadding.Bottom : isAboveStatusBar ? 3 : 0);
        if (_options.ShowErrorsBox)
        {
            // The flag keeps the handler subscribed at most once across repeated option changes,
            // so errors are not delivered twice, and lets it be removed only when it was added.
            if (!_browseErrorControl1Added)
            {
                BrowseErrorsEvent += browseErrorsControl1.ProcessBrowseErrorsEvent;
                _browseErrorControl1Added = true;
            }
        }
        else if (_browseErrorControl1Added)
        {
            BrowseErrorsEvent -= browseErrorsControl1.ProcessBrowseErrorsEvent;
            _browseErrorControl1Added = false;
        }

        browseErrorsControl1.ShowErrorsLabel = _options.ShowErrorsLabel;
        browseErrorsControl1.ErrorButtonsLocation = _options.ErrorButtonsLocation;
        int targetExceptionPanelHeight = 0;
        if (_options.ShowErrorsBox)
        {
            // A negative ErrorsBoxHeight means 52. targetExceptionPanelHeight is the exception panel
            // height at which the errors box reaches that height.
            if (_options.ErrorsBoxHeight >= 0)
                targetExceptionPanelHeight = exceptionPanel.Height + _options.ErrorsBoxHeight - browseErrorsControl1.ErrorsBoxHeight;
            else
                targetExceptionPanelHeight = exceptionPanel.Height + 52 - browseErrorsControl1.ErrorsBoxHeight;
        }

        // Takes the taller of the errors pane and the OK/Cancel strip, or 0 when neither shows.
        // Example: bottom 100, exception 80, targetExceptionPanelHeight 70 gives 90; against a
        // 30-pixel button strip, 90 wins.
        int bottomPanelHeight = Math.Max(_options.ShowErrorsBox ? bottomPanel.Height + targetExceptionPanelHeight - exceptionPanel.Height : 0, _showButtons ? buttonsBottomPanel.Height : 0);
        // The same height also becomes the minimum, so the pane cannot be shrunk below the size
        // just worked out.
        bottomPanel.Height = bottomPanelHeight;
        bottomPanel.MinimumSize = bottomPanel.MinimumSize with { Height = bottomPanelHeight };
        // Both minimum heights are kept in fields: one with the errors pane and one with only the
        // button strip, or 0 with neither.
        _bottomPanelMinimumHeightWithErrorsPane = bottomPanel.MinimumSize.Height;
        _bottomPanelMinimumHeightWithoutErrorsPane = _showButtons ? buttonsBottomPanel.Height : 0;
        browseErrorsControl1.LinkClickEnabled = _options.DetectUrlsInRichTextBox;
        // Recorded after the height change, so it reflects the new layout.
        _originalBottomSplitterPosition = bottomSplitter.SplitPosition;
    }

    /// <summary>
    /// Flags are only ever added here with |=; turning an option off does not clear a flag set by
    /// an earlier call.
    /// </summary>
    private void OptionsChangedSetResetFormOptions()
    {
        if (_options.ExpandFirstLevelAfterShowForm)
            _resetFormAfterShow |= BrowseNodesResetFormOptions.ExpandFirstLevel;

        if (_options.ExpandLastLevelInCurrentPathAfterShowForm)
            _resetFormAfterShow |= BrowseNodesResetFormOptions.ExpandLastLevelInCurrentPath;

        if (_options.ExpandNodeOnMinimumLevelInCurrentPath)
            _resetFormAfterShow |= BrowseNodesResetFormOptions.ExpandNodeOnMinimumLevelInCurrentPath;

        if (_options.ExpandAllBranchesAfterShowForm)
            _resetFormAfterShow |= BrowseNodesResetFormOptions.ExpandAllBranches;
    }

    /// <summary>
    /// Colours are always applied. The maximum width goes through a native call only once the
    /// control's handle exists.
    /// </summary>
    private void OptionsChangedSetHintOptions()
    {
        hintToolTip.BackColor = _options.HintBackColor;
        hintToolTip.ForeColor = _options.HintForeColor;
        if (IsHandleCreated)
            Forms.Common.NativeMethods.SetMaximumWidth(hintToolTip, _options.HintMaximumWidth);
    }

    /// <summary>
    /// Reaches into the grid's child controls by type name, since their types are not public, and
    /// moves the boundary between the grid view and the description pane.
    /// </summary>
    private static void SetPropertyGridDescriptionHeight([NotNull] PropertyGrid propertyGrid, int descriptionHeight)
    {
        Control docComment = null;
        Control gridView = null;
        Type docCommentType = null;
        PropertyInfo property = null;
        foreach (Control child in propertyGrid.Controls)
        {
            Type childType = child.GetType();
            if (childType.Name == "DocComment")
            {
                docCommentType = childType;
                docComment = child;
                // The Lines property is only looked up; it has to exist for the resize to go
                // ahead.
                property = docCommentType.GetProperty("Lines");
                if (docCommentType.BaseType != null)
                {
                    // Sets the private userSized field, looked up on the base type through
                    // TypeExtensionR.GetField67, to true on the description pane.
                    FieldInfo field = TypeExtensionR.GetField67(docCommentType.BaseType, "userSized");
                    if (field != null)
                        field.SetValue(docComment, true);
                }
            }
            else if (childType.Name == "PropertyGridView")
                gridView = child;
        }

        // All three parts must be found; otherwise the grid is left unchanged.
        if (!(docCommentType == null || gridView == null || property == null))
        {
            // One extra pixel is added to the requested height. Example: a request of 59 with a
            // pane 30 high gives heightChange = 60 - 30 = 30, so the pane moves up by 30 and the grid view
            // loses 30.
            descriptionHeight++;
            int heightChange = descriptionHeight - docComment.Height;
            // The resize happens only while the moved pane would still start below the grid view's
            // top. Example: pane top 200, grid top 0, change 30 gives 170 > 0, so it applies.
            if (docComment.Top - heightChange > gridView.Top)
            {
                docComment.Height = descriptionHeight;
                docComment.Top -= heightChange;
                gridView.Height -= heightChange;
                propertyGrid.Refresh();
            }
        }
    }

    /// <summary>
    /// Adds a single placeholder row only when the list is empty, so it never mixes with real
    /// items.
    /// </summary>
    private void AddNoItemMessageToView([NotNull] ListView listView, [CanBeNull] BrowseNodeWithParent parentNode)
    {
        if (listView.Items.Count > 0)
            return;

        // The after-filter text is chosen when a parent is given and reports a filter applied for
        // the current presentation and shown node kinds.
        bool value = parentNode != null && parentNode.IsFilterApplied(_nodePresentation, _showListNodeKinds);
        ListViewItem listViewItem = listView.Items.Add(value ? _listItemNoItemAfterFilterTextFormat : _listItemNoItemTextFormat);
        // The placeholder uses the list's working-node font, fore colour and back colour.
        BrowseNodeStyle browseNodeStyle = new BrowseNodeStyle(listView, listViewItem.UseItemStyleForSubItems);
        browseNodeStyle.SetStyle(_options.ListWorkingNodeAddFontStyle, FontStyle.Regular, _options.ListWorkingNodeForeColor, _options.ListWorkingNodeBackColor, Color.Empty);
        browseNodeStyle.SetStyleOf(listViewItem, false, true);
    }

    /// <summary>
    /// Returns whether a node has child branches and leaves, with a null node giving false for
    /// both. Errors reported by the browseable source are discarded.
    /// </summary>
    [NotNull]
    private BrowseNodeKindBool NodeHasChildren_TS([CanBeNull] object parentNode)
    {
        if (parentNode == null)
            return new BrowseNodeKindBool(false, false);

        _browseable.HasChildren(parentNode, out var branching, out var hasLeaves, out IEnumerable<Exception> _);
        // The quick HasChildren answer is checked by a real browse only when it says true and the
        // matching eager option is on; a false answer is never browsed again.
        if (_options.EagerlyDeterminePresenceOfChildBranches && branching)
        {
            _browseable.BrowseBranches(parentNode, null, out IEnumerable<object> nodes, out IEnumerable<Exception> _);
            branching = nodes.Any();
        }

        if (_options.EagerlyDeterminePresenceOfChildLeaves && hasLeaves)
        {
            _browseable.BrowseLeaves(parentNode, null, out IEnumerable<object> nodes2, out IEnumerable<Exception> _);
            hasLeaves = nodes2.Any();
        }

        return new BrowseNodeKindBool(branching, hasLeaves);
    }

    /// <summary>
    /// Returns true when the wrapper's node cannot be browsed for the given kinds. A value that
    /// yields no node-with-parent, or a wrapper with a null node, counts as not browsable.
    /// </summary>
    private bool CannotBeBrowsed([CanBeNull] object obj, BrowseNodeKinds kinds, bool force)
    {
        BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(obj);
        if (nodeWithParent != null)
        {
            object node = nodeWithParent.Node;
            if (node == null)
            {
                if (force)
                    nodeWithParent.CannotBeBrowsed = new BrowseNodeKindBool();

                return true;
            }

            // The result is cached on the node and recomputed only when force is set or the cached
            // value is unknown. Levels below _minimumLevel are marked unbrowsable for both kinds;
            // otherwise the flags are the negation of NodeHasChildren_TS.
            if (force || nodeWithParent.CannotBeBrowsed.IsUnknown)
                nodeWithParent.CannotBeBrowsed = nodeWithParent.Level < _minimumLevel ? new BrowseNodeKindBool(true, true) : NodeHasChildren_TS(node).Not();

            return nodeWithParent.CannotBeBrowsed.IsTrue(kinds);
        }

        return true;
    }

    /// <summary>
    /// Wraps action so that the thread entry point runs it, with the start parameter, through
    /// ActionExtension.SafeInvoke.
    /// </summary>
    [NotNull]
    internal static ParameterizedThreadStart SafeParameterizedThreadStart([NotNull] Action<object> action)
        => new ParameterizedThreadStart(delegate (object parameters)
        {
            ActionExtension.SafeInvoke(delegate
            {
                action(parameters);
            });
        });
}
