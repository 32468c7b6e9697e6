/*
 * Applies the current option set in _options, together with _interiorPadding, to the control's
 * child panels, splitters, list views and buttons, and runs one background job that fetches the
 * children of a node. The OptionsChangedSet* methods set visibility, docking, padding, heights,
 * splitter limits, tab order and allowed list views. Some of them also store splitter visibility
 * in fields such as _brancheFilterSplitterVisible and _bottomSplitterVisible. BrowseChildrenJob0
 * asks _browseable for the branches and leaves of a node and checks _isActive and the job's
 * IsActiveGuid against _isActiveGuid after each slow step. If the job is still current at the end,
 * it hands its results to DoPopulateListViews on the UI thread through BeginInvoke.
 * CannotBeBrowsed caches a per-node flag that the job reads again after forcing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BriviNex.BaseLib.Forms.Browsing
{
	public partial class BrowseNodesControl : global::System.Windows.Forms.UserControl,
		global::BriviNex.BaseLib.Forms.Browsing.IBrowseErrorPresentation, global::BriviNex.BaseLib.Forms.Browsing.IBrowseNodesControl,
		global::BriviNex.BaseLib.Forms.Browsing.IBrowseErrorsProducer
	{
		/// <summary>
		/// Lays out the tree side: the tree's top panel, its label and its buttons, the tree's
		/// docking, its image list and its indent.
		/// </summary>
		private void OptionsChangedSetTreeView(bool showTree)
		{
			// The top panel is shown only when the tree is shown and it has something to hold,
			// meaning the label or the expand and show-this-level buttons are enabled.
			this.SetVisibleAndDock(this.treeTopPanel, showTree && (this._options.ShowTreeLabel || this._options.ShowTreeExpandAndShowThisLevelButtons),
				global::System.Windows.Forms.DockStyle.Top);
			this.treeLabel.Visible = showTree && this._options.ShowTreeLabel;
			// These two buttons follow only their own option and not showTree.
			this.expandAllSublevelsButton.Visible = this._options.ShowTreeExpandAndShowThisLevelButtons;
			this.showThisLevelButton.Visible = this._options.ShowTreeExpandAndShowThisLevelButtons;
			if (!showTree)
			{
				// A hidden tree stays Visible; it is undocked and shrunk to zero width and height
				// instead.
				this.nodesTreeView.Dock = global::System.Windows.Forms.DockStyle.None;
				this.nodesTreeView.Width = 0;
				this.nodesTreeView.Height = 0;
			}
			else
			{
				this.nodesTreeView.Dock = global::System.Windows.Forms.DockStyle.Fill;
			}
			// The tree gets an image list only when ShowImagesInNodesTree is on; otherwise it gets
			// null.
			this.nodesTreeView.ImageList = this._options.ShowImagesInNodesTree ? this.treeImageList : null;
			// An indent above 19 is cut to 19 plus the excess divided by three, rounded up. For
			// example, 31 has an excess of 12, giving (12+2)/3 = 4 and a new indent of 23. Each
			// later call shrinks it again (23 to 21, then 20), and it stays at 20.
			if (this.nodesTreeView.Indent > 19)
			{
				int count = (this.nodesTreeView.Indent - 19 + 2) / 3;
				this.nodesTreeView.Indent = 19 + count;
			}
		}

		/// <summary>
		/// Lays out the branches filter panel, its property grid and its splitter, and works out
		/// the splitter's minimum size from the panel's height after resizing.
		/// </summary>
		[global::System.Security.SecuritySafeCriticalAttribute]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands", Justification = "Assembly known safe. No values originating from outside of the assembly are used for selection of managed bridge.")]
		private void OptionsChangedSetBranchesFilterPanel(bool showBranchesFilter, bool showTree)
		{
			// Kept in a field; it is true only when variable height is allowed and both the tree
			// and the branches filter are shown.
			this._brancheFilterSplitterVisible = this._options.BranchesFilterVariableHeightAllowed && showTree && showBranchesFilter;
			this.branchesFilterPanel.Visible = showBranchesFilter;
			this.branchesFilterLabel.Visible = showBranchesFilter;
			this.brancheFilterSplitter.Visible = this._brancheFilterSplitterVisible;
			// MinExtra is the space the splitter must leave on the far side of the container, so
			// the tree box keeps at least TreeBoxMinimumHeight.
			this.brancheFilterSplitter.MinExtra = this._options.TreeBoxMinimumHeight;
			this.brancheFilterSplitter.BackColor = this._options.SplitterBackColor;
			// Height has to be set now, because ...MinSize depends on it.
			if (this._options.BranchesFilterGridHeight >= 0)
				branchesFilterPanel.Height += this._options.BranchesFilterGridHeight - this.branchesFilterPropertyGrid.Height;

			// The grid's toolbar, help pane and property sort order come straight from the
			// options.
			this.branchesFilterPropertyGrid.ToolbarVisible = this._options.ShowBranchesFilterToolBar;
			this.branchesFilterPropertyGrid.Visible = showBranchesFilter;
			this.branchesFilterPropertyGrid.HelpVisible = this._options.ShowBranchesFilterDescription;
			this.branchesFilterPropertyGrid.PropertySort = this._options.BranchesFilterPropertySort;
			// The description height is applied only when the help pane is shown.
			if (this._options.ShowBranchesFilterDescription)
				SetPropertyGridDescriptionHeight(this.branchesFilterPropertyGrid, this._options.BranchesFilterDescriptionHeight);

			// A hidden filter is docked as if its location were Below. The 3-pixel padding always
			// sits on the side facing the tree.
			if (!showBranchesFilter || this._options.BranchesFilterLocation == BriviNex.BaseLib.Forms.Browsing.BrowseNodesFilterLocation.Below)
			{
				this.branchesFilterPanel.Dock = global::System.Windows.Forms.DockStyle.Bottom;
				this.branchesFilterPanel.Padding = new global::System.Windows.Forms.Padding(0, 3, 0, 0);
				this.brancheFilterSplitter.Dock = global::System.Windows.Forms.DockStyle.Bottom;
			}
			else
			{
				this.branchesFilterPanel.Dock = global::System.Windows.Forms.DockStyle.Top;
				this.branchesFilterPanel.Padding = new global::System.Windows.Forms.Padding(0, 0, 0, 3);
				this.brancheFilterSplitter.Dock = global::System.Windows.Forms.DockStyle.Top;
			}
			// MinSize is the panel's own overhead (panel height minus grid height) plus the
			// minimum grid height. For example, a 130-pixel panel holding a 100-pixel grid, with a
			// minimum of 60, gives 30 + 60 = 90.
			this.brancheFilterSplitter.MinSize = this.branchesFilterPanel.Height - this.branchesFilterPropertyGrid.Height + this._options.BranchesFilterGridMinimumHeight;
		}

		/// <summary>
		/// Lays out the nodes list the same way the tree side is laid out, but hides the list with
		/// Visible instead of shrinking it.
		/// </summary>
		private void OptionsChangedSetListView(bool showList)
		{
			// The list's top panel is shown only if the list is shown and either its label or its
			// view button is enabled.
			this.SetVisibleAndDock(this.listTopPanel, showList &&
				(this._options.ShowListLabel || this._options.ShowListViewButton), global::System.Windows.Forms.DockStyle.Top);
			this.listLabel.Visible = showList && this._options.ShowListLabel;
			this.nodesListView.HeaderStyle = this._options.ListHeaderStyle;
			// The small and large image lists are both set, or both cleared, by
			// ShowImagesInNodesList.
			this.nodesListView.SmallImageList = this._options.ShowImagesInNodesList ? this.listSmallImageList : null;
			this.nodesListView.LargeImageList = this._options.ShowImagesInNodesList ? this.listLargeImageList : null;
			this.nodesListView.Visible = showList;
		}

		/// <summary>
		/// Mirrors the branches filter layout for the leaves filter under the list. Here the
		/// splitter keeps ListBoxMinimumHeight free.
		/// </summary>
		[global::System.Security.SecuritySafeCriticalAttribute]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands", Justification = "Assembly known safe. No values originating from outside of the assembly are used for selection of managed bridge.")]
		private void OptionsChangedSetLeavesFilterPanel(bool showLeavesFilter, bool showList)
		{
			// True only when variable height is allowed and both the list and the leaves filter
			// are shown.
			this._leafFilterSplitterVisible = this._options.LeavesFilterVariableHeightAllowed && showList && showLeavesFilter;
			this.leavesFilterPanel.Visible = showLeavesFilter;
			this.leavesFilterLabel.Visible = showLeavesFilter;
			this.leafFilterSplitter.Visible = this._leafFilterSplitterVisible;
			this.leafFilterSplitter.MinExtra = this._options.ListBoxMinimumHeight;
			this.leafFilterSplitter.BackColor = this._options.SplitterBackColor;
			// Height has to be set now, because ...MinSize depends on it.
			if (this._options.LeavesFilterGridHeight >= 0)
				this.leavesFilterPanel.Height += this._options.LeavesFilterGridHeight - this.leavesFilterPropertyGrid.Height;

			this.leavesFilterPropertyGrid.ToolbarVisible = this._options.ShowLeavesFilterToolBar;
			this.leavesFilterPropertyGrid.Visible = showLeavesFilter;
			this.leavesFilterPropertyGrid.HelpVisible = this._options.ShowLeavesFilterDescription;
			this.leavesFilterPropertyGrid.PropertySort = this._options.LeavesFilterPropertySort;
			if (this._options.ShowLeavesFilterDescription)
				SetPropertyGridDescriptionHeight(this.leavesFilterPropertyGrid, this._options.LeavesFilterDescriptionHeight);

			// As on the branches side, a hidden filter docks at the bottom with 3 pixels of
			// padding above it.
			if (!showLeavesFilter || this._options.LeavesFilterLocation == BriviNex.BaseLib.Forms.Browsing.BrowseNodesFilterLocation.Below)
			{
				this.leavesFilterPanel.Dock = global::System.Windows.Forms.DockStyle.Bottom;
				this.leavesFilterPanel.Padding = new global::System.Windows.Forms.Padding(0, 3, 0, 0);
				this.leafFilterSplitter.Dock = global::System.Windows.Forms.DockStyle.Bottom;
			}
			else
			{
				this.leavesFilterPanel.Dock = global::System.Windows.Forms.DockStyle.Top;
				this.leavesFilterPanel.Padding = new global::System.Windows.Forms.Padding(0, 0, 0, 3);
				this.leafFilterSplitter.Dock = global::System.Windows.Forms.DockStyle.Top;
			}
			// This uses the panel height as adjusted above. For example, a 150-pixel panel with a
			// 120-pixel grid and a minimum of 50 gives 30 + 50 = 80.
			this.leafFilterSplitter.MinSize = this.leavesFilterPanel.Height - this.leavesFilterPropertyGrid.Height + this._options.LeavesFilterGridMinimumHeight;
		}

		/// <summary>
		/// Renumbers tab order from the form level inward, starting with the main panels and then
		/// the controls inside each panel.
		/// </summary>
		private void OptionsChangedSetTabOrder(bool showTree)
		{
			this.OptionsChangedSetTabOrder_Base();
			this.OptionsChangedSetTabOrder_TopPanel();
			this.OptionsChangedSetTabOrder_MiddlePanel(showTree);
			this.OptionsChangedSetTabOrder_SelectedBottomPanel();
			this.OptionsChangedSetTabOrder_NodePanel();
			this.OptionsChangedSetTabOrder_BottomPanel();
		}

		/// <summary>
		/// Gives the form's main panels, the toolbar and the status strip consecutive TabIndex
		/// values, continuing after those already set on the direct children.
		/// </summary>
		private void OptionsChangedSetTabOrder_Base()
		{
			int nextTabIndex = this.GetMaxTabIndex(this.Controls.Cast<global::System.Windows.Forms.Control>()); // Skip controls already initialized.

			// Adjust the main panels.
			nextTabIndex = nextTabIndex + this.OptionsChangedSetTabOrderToolBar(nextTabIndex, BrowseNodesToolBarLocation.LeftOnForm);
			// The helper returns 1 only when the toolbar sits at this location, so adding its
			// result keeps nextTabIndex at the last index used. For example, starting at 5 with
			// the toolbar at LeftOnForm, toolStrip1 gets 6 and topPanel gets 7.
			nextTabIndex = nextTabIndex + this.OptionsChangedSetTabOrderToolBar(nextTabIndex, BrowseNodesToolBarLocation.TopOnForm);
			this.topPanel.TabIndex = ++nextTabIndex;
			nextTabIndex = nextTabIndex + this.OptionsChangedSetTabOrderToolBar(nextTabIndex, BrowseNodesToolBarLocation.RightOnForm);
			// Only one location matches ToolBarLocation, so at most one of the helper calls in
			// this method gives the toolbar an index.
			this.middlePanel.TabIndex = ++nextTabIndex;
			this.selectedBottomPanel.TabIndex = ++nextTabIndex;
			this.nodePanel.TabIndex = ++nextTabIndex;
			this.bottomPanel.TabIndex = ++nextTabIndex;
			nextTabIndex = nextTabIndex + this.OptionsChangedSetTabOrderToolBar(nextTabIndex, BrowseNodesToolBarLocation.BottomOnForm);
			// The status strip always comes last among the form's direct children.
			this.statusStrip1.TabIndex = ++nextTabIndex;
		}

		/// <summary>
		/// Numbers the top panel's children. The toolbar may sit on either side of the form
		/// information panel.
		/// </summary>
		private void OptionsChangedSetTabOrder_TopPanel()
		{
			// Collect indices of controls inside topPanel.
			int nextTabIndex = this.GetMaxTabIndex(this.topPanel.Controls.Cast<global::System.Windows.Forms.Control>()); // Skip controls already initialized.

			nextTabIndex = nextTabIndex + this.OptionsChangedSetTabOrderToolBar(nextTabIndex, BrowseNodesToolBarLocation.LeftOnFormInformationPanel);
			this.formInformationPanel.TabIndex = ++nextTabIndex;
			nextTabIndex = nextTabIndex + this.OptionsChangedSetTabOrderToolBar(nextTabIndex, BrowseNodesToolBarLocation.RightOnFormInformationPanel);

			// TabIndex is ordered within each parent container, so numbering restarts from the
			// children of formInformationPanel.
			nextTabIndex = this.GetMaxTabIndex(this.formInformationPanel.Controls.Cast<global::System.Windows.Forms.Control>()); // Skip controls already initialized.
			this.formInformationLabel.TabIndex = ++nextTabIndex;
			this.formInformationRtfPanel.TabIndex = ++nextTabIndex;
		}

		/// <summary>
		/// Gives toolStrip1 the next index when the configured location equals this one, and
		/// returns how many indices it used (0 or 1). The caller's counter is passed by value, so
		/// the caller must add the returned value to it. ShowToolBar is not checked here.
		/// </summary>
		private int OptionsChangedSetTabOrderToolBar(int tabIndex, global::BriviNex.BaseLib.Forms.Browsing.BrowseNodesToolBarLocation location)
		{
			if (this._options.ToolBarLocation == location)
			{
				this.toolStrip1.TabIndex = ++tabIndex;
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Sets up the selected-nodes list: its images, its label, the add-subtree buttons and its
		/// icons. When the list sits below, it also moves the list into the bottom panel and sizes
		/// that panel and its splitter.
		/// </summary>
		private void OptionsChangedSetSelectedListView(bool showSelectedListOnRight, bool showSelectedListOnBelow, bool isTop, bool isBottom, bool isBellowToolBar, bool isAboveStatusBar)
		{
			this.selectedNodesListView.HeaderStyle = this._options.SelectedHeaderStyle;
			this.selectedNodesListView.SmallImageList = this._options.ShowImagesInNodesList ? this.selectedSmallImageList : null;
			this.selectedNodesListView.LargeImageList = this._options.ShowImagesInNodesList ? this.selectedLargeImageList : null;

			this.selectedNodesLabel.Visible = this._options.ShowSelectedNodesListLabel;
			this.selectedTopPanel.Visible = this._options.ShowSelectedNodesListLabel || this._options.ShowSelectedNodesListViewButton;
			// The panel is shown if the list is placed on the right or below; the
			// non-short-circuit | gives the same result as ||.
			this.selectedNodesPanel.Visible = showSelectedListOnRight | showSelectedListOnBelow;

			this.addSubtreeButton.Visible = this._options.ShowAddSubtreeButton;
			this.addSubtree2Button.Visible = this._options.ShowAddSubtreeButton;
			this.AllowedSelectedKinds = this._options.AllowedSelectableKinds;

			// An AddSubtreeIconIndex0Or1 of 0 picks the arrow icons, and any other value picks the
			// plain ones. The enum member's name is used as the image key.
			this.addSubtreeButton.ImageKey = (this._options.AddSubtreeIconIndex0Or1 == 0 ?
				BrowseNodesControl.AddSubtreeIcons.AddSubtreeArrow.ToString() : BrowseNodesControl.AddSubtreeIcons.AddSubtree.ToString());
			this.addSubtree2Button.ImageKey = (this._options.AddSubtreeIconIndex0Or1 == 0 ?
				BrowseNodesControl.AddSubtreeIcons.AddSubtreeArrowBelow.ToString() : BrowseNodesControl.AddSubtreeIcons.AddSubtreeBelow.ToString());
			// Selected bottom panel.
			_selectedBottomSplitterVisible = this._options.SelectedListVariableHeightAllowed &&
				showSelectedListOnBelow && !isTop && !isBellowToolBar;
			// The bottom splitter is shown only when variable height is allowed, the list sits
			// below, and neither isTop nor isBellowToolBar is set.
			this.SetVisibleAndDock(this.selectedBottomSplitter, _selectedBottomSplitterVisible,
				global::System.Windows.Forms.DockStyle.Bottom);
			this.selectedBottomSplitter.BackColor = this._options.SplitterBackColor;
			this.SetVisibleAndDock(this.selectedBottomPanel, showSelectedListOnBelow, global::System.Windows.Forms.DockStyle.Bottom);
			if (showSelectedListOnBelow)
			{
				// The panel is re-parented only when needed; adding it to another Controls
				// collection moves it from its old parent.
				if (selectedNodesPanel.Parent != selectedBottomPanel)
				{
					this.selectedBottomPanel.Controls.Add(this.selectedNodesPanel);
				}
				// Bringing the panel to the front changes its z-order, which WinForms uses to
				// decide docking order within the parent.
				this.selectedNodesPanel.BringToFront();
				// Left and right padding is 3 when the form's toolbar is on that side, and the
				// interior padding otherwise. Top is 0 when the splitter is visible, the interior
				// top when isTop is set, and 3 otherwise. Bottom is the interior bottom, then 3
				// above a status bar, then 0.
				this.selectedNodesPanel.Padding = new global::System.Windows.Forms.Padding(
					this._options.ShowToolBar && this._options.ToolBarLocation == BrowseNodesToolBarLocation.LeftOnForm ? 3 : this._interiorPadding.Left,
					_selectedBottomSplitterVisible ? 0 : isTop ? this._interiorPadding.Top : 3,
					this._options.ShowToolBar && this._options.ToolBarLocation == BrowseNodesToolBarLocation.RightOnForm ? 3 : this._interiorPadding.Right,
					isBottom ? this._interiorPadding.Bottom : isAboveStatusBar ? 3 : 0);
				// The height is the panel's overhead plus the minimum list height. For example, a
				// 120-pixel panel with a 90-pixel list and a minimum of 50 gives 80. It is used
				// for the height, the minimum height, the splitter's MinSize and its
				// SplitPosition, so the panel opens at its minimum.
				int height = this.selectedBottomPanel.Height + this._options.SelectedListBoxMinimumHeight - this.selectedNodesListView.Height;
				this.selectedBottomPanel.Height = height;
				this.selectedBottomPanel.MinimumSize = new global::System.Drawing.Size(this.selectedBottomPanel.MinimumSize.Width, height);
				this.selectedBottomSplitter.MinSize = height;
				this.selectedBottomSplitter.SplitPosition = height;
			}
			// The stop-add-subtree icon depends on whether the list is on the right or below.
			this.stopAddSubtreeToolStripMenuItem.Image = image16List.Images[showSelectedListOnRight ? "StopAddSubtree" : "StopAddSubtreeBellow"];
			this.stopSetSelectedToolStripMenuItem.Image = image16List.Images["StopOperation"];
		}

		/// <summary>
		/// Steps through Tile, SmallIcon, List, LargeIcon and Details, counting the allowed views.
		/// firstView ends as the last allowed view in that order. The current view is kept if it is
		/// allowed and replaced by firstView otherwise. If the list is hidden or no view is
		/// allowed, the view is left as it is.
		/// </summary>
		private void OptionsChangedSetListViewView(bool showList)
		{
			// For example, with the current view SmallIcon and only Tile and List allowed, count
			// reaches 2, SmallIcon never matches, and the view becomes List.
			int count = 0;
			global::System.Windows.Forms.View firstView = global::System.Windows.Forms.View.Details;
			bool thisViewAllowed = false;
			if (showList)
			{
				if (this._options.ListAllowViewTile)
				{
					count++;
					firstView = global::System.Windows.Forms.View.Tile;
				}
				// The current view counts as allowed when it equals the fallback as it stands
				// after each step. The check waits until some view is allowed, so the starting
				// value Details is not counted as allowed on its own.
				if (count > 0 && firstView == this.nodesListView.View)
					thisViewAllowed = true;

				if (this._options.ListAllowViewSmallIcon)
				{
					count++;
					firstView = global::System.Windows.Forms.View.SmallIcon;
				}
				if (count > 0 && firstView == this.nodesListView.View)
					thisViewAllowed = true;

				if (this._options.ListAllowViewList)
				{
					count++;
					firstView = global::System.Windows.Forms.View.List;
				}
				if (count > 0 && firstView == this.nodesListView.View)
					thisViewAllowed = true;

				if (this._options.ListAllowViewLargeIcon)
				{
					count++;
					firstView = global::System.Windows.Forms.View.LargeIcon;
				}
				if (count > 0 && firstView == this.nodesListView.View)
					thisViewAllowed = true;

				if (this._options.ListAllowViewDetails)
				{
					count++;
					firstView = global::System.Windows.Forms.View.Details;
				}
				// There is no count guard here; when count is 0 this can only set thisViewAllowed,
				// and the assignment below still needs count > 0.
				if (firstView == this.nodesListView.View)
					thisViewAllowed = true;

			}
			if (count > 0 && !thisViewAllowed)
				this.nodesListView.View = firstView;
			// The option whether to show the listViewsCheckBox does not have to be dynamically checked,
			// since the option should be constant before InitStart-InitEnd since nodesListView_ViewChanged
			// calculates an index of the View there.
			// It anyway does not make much sense to make it dynamical, since the control is IBrowseNodesControl
			// which is meant to be used only indirectly.
			this.listViewsCheckBox.Visible = count > 1 && this._options.ShowListViewButton;
		}

		/// <summary>
		/// Applies the same allowed-view rule as OptionsChangedSetListViewView to
		/// selectedNodesListView, using the SelectedListAllowView* options.
		/// </summary>
		private void OptionsChangedSetSelectedListViewView(bool showSelectedList)
		{
			int count = 0;
			global::System.Windows.Forms.View firstView = global::System.Windows.Forms.View.Details;
			bool thisViewAllowed = false;
			if (showSelectedList)
			{
				if (this._options.SelectedListAllowViewTile)
				{
					count++;
					firstView = global::System.Windows.Forms.View.Tile;
				}
				if (count > 0 && firstView == this.selectedNodesListView.View)
					thisViewAllowed = true;

				if (this._options.SelectedListAllowViewSmallIcon)
				{
					count++;
					firstView = global::System.Windows.Forms.View.SmallIcon;
				}
				if (count > 0 && firstView == this.selectedNodesListView.View)
					thisViewAllowed = true;

				if (this._options.SelectedListAllowViewList)
				{
					count++;
					firstView = global::System.Windows.Forms.View.List;
				}
				if (count > 0 && firstView == this.selectedNodesListView.View)
					thisViewAllowed = true;

				if (this._options.SelectedListAllowViewLargeIcon)
				{
					count++;
					firstView = global::System.Windows.Forms.View.LargeIcon;
				}
				if (count > 0 && firstView == this.selectedNodesListView.View)
					thisViewAllowed = true;

				if (this._options.SelectedListAllowViewDetails)
				{
					count++;
					firstView = global::System.Windows.Forms.View.Details;
				}
				if (firstView == this.selectedNodesListView.View)
					thisViewAllowed = true;

			}
			// Nothing changes when the selected list is hidden or when no view is allowed for it.
			if (count > 0 && !thisViewAllowed)
				this.selectedNodesListView.View = firstView;
			// The option whether to show the selectedListViewsCheckBox does not have to be dynamically checked,
			// since the option should be constant before InitStart-InitEnd since selectedNodesListView_ViewChanged
			// calculates an index of the View there.
			// It anyway does not make much sense to make it dynamical, since the control is IBrowseNodesControl
			// which is meant to be used only indirectly.
			this.selectedListViewsCheckBox.Visible = count > 1 && this._options.ShowSelectedNodesListViewButton;
		}

		/// <summary>
		/// Shows the node identification panel only in NodeIdentification mode with its label or
		/// box enabled, sets its padding, and returns that visibility to the caller.
		/// </summary>
		private bool OptionsChangedSetNodeIdentificationPanel(bool isTop, bool isBottom, bool isAboveStatusBar)
		{
			bool nodeIdentificationVisible = this._mode == global::BriviNex.BaseLib.Forms.Browsing.BrowseNodesFormMode.NodeIdentification &&
				(this._options.ShowNodeIdentificationLabel || this._options.ShowNodeIdentificationBox);
			this.nodeIdentificationPanel.Visible = nodeIdentificationVisible;
			// The side padding is 3 when the toolbar is on that side of either this panel or the
			// form. The top and bottom padding follow the same isTop, isBottom and
			// isAboveStatusBar rules as the other bottom panels.
			this.nodeIdentificationPanel.Padding = new global::System.Windows.Forms.Padding(
				this._options.ShowToolBar && (this._options.ToolBarLocation == BrowseNodesToolBarLocation.LeftOnNodeInformationPanel
					|| this._options.ToolBarLocation == BrowseNodesToolBarLocation.LeftOnForm) ? 3 : this._interiorPadding.Left,
				isTop ? this._interiorPadding.Top : 3,
				this._options.ShowToolBar && (this._options.ToolBarLocation == BrowseNodesToolBarLocation.RightOnNodeInformationPanel
					|| this._options.ToolBarLocation == BrowseNodesToolBarLocation.RightOnForm) ? 3 : this._interiorPadding.Right,
				isBottom ? this._interiorPadding.Bottom : isAboveStatusBar ? 3 : 0);
			this.nodeIdentificationLabel.Visible = this._options.ShowNodeIdentificationLabel;
			this.nodeIdentificationTextBox.Visible = this._options.ShowNodeIdentificationBox;
			return nodeIdentificationVisible;
		}

		/// <summary>
		/// Sizes the buttons panel, right-aligns Cancel, and puts OK 3 pixels to its left.
		/// </summary>
		private void OptionsChangedSetButtonsPanel()
		{
			int anIndent = this._options.ShowToolBar && this._options.ToolBarLocation == BrowseNodesToolBarLocation.RightOnForm ? 3 : this._interiorPadding.Right;
			// For example, 75-pixel OK and Cancel buttons with a 3-pixel indent give 3 + 75 + 3 +
			// 75 + 3 = 159.
			this.buttonsPanel.Width = 3 + this.okButton.Width + 3 + this.cancelButton.Width + anIndent;
			// With buttonsBottomPanel 159 pixels wide, Cancel lands at 159 - 75 - 3 = 81, and OK
			// at 81 - 75 - 3 = 3.
			this.cancelButton.Location = new global::System.Drawing.Point(
				this.buttonsBottomPanel.Width - this.cancelButton.Width - anIndent,
				this.cancelButton.Location.Y);
			this.okButton.Location = new global::System.Drawing.Point(this.cancelButton.Location.X - this.okButton.Width - 3, this.okButton.Location.Y);
		}

		/// <summary>
		/// Lays out the error panel and its splitter, connects or disconnects the error control
		/// from BrowseErrorsEvent, and sets the bottom panel's height.
		/// </summary>
		private void OptionsChangedSetErrorBox(bool isTop, bool isBottom, bool isBellowToolBar, bool isAboveStatusBar)
		{
			this.exceptionPanel.Visible = this._options.ShowErrorsLabel || this._options.ShowErrorsBox;
			// The splitter needs the error panel to be shown, variable height to be allowed, and
			// neither isTop nor isBellowToolBar to be set.
			this._bottomSplitterVisible = (this._options.ShowErrorsLabel || this._options.ShowErrorsBox)
					&& this._options.ErrorsBoxVariableHeightAllowed && !isTop && !isBellowToolBar;
			this.SetVisibleAndDock(this.bottomSplitter, _bottomSplitterVisible, global::System.Windows.Forms.DockStyle.Bottom);
			this.bottomSplitter.BackColor = this._options.SplitterBackColor;
			this.exceptionPanel.Padding = new global::System.Windows.Forms.Padding(
				this._options.ShowToolBar && (this._options.ToolBarLocation == BrowseNodesToolBarLocation.LeftOnErrorPanel
					|| this._options.ToolBarLocation == BrowseNodesToolBarLocation.LeftOnForm) ? 3 : this._interiorPadding.Left,
				this._bottomSplitterVisible ? 0 : isTop ? this._interiorPadding.Top : 3,
				// Inside the Box, the Buttons Panel, or the options to show the toolbar outside.
				this.ShowButtons ? 3 : this._options.ShowToolBar && this._options.ToolBarLocation == BrowseNodesToolBarLocation.RightOnForm ? 3 : this._interiorPadding.Right,
				isBottom ? this._interiorPadding.Bottom : isAboveStatusBar ? 3 : 0);

			if (this._options.ShowErrorsBox)
			{
				// The flag keeps the handler from being added twice or removed when it was never
				// added, even over repeated option changes.
				if (!this._browseErrorControl1Added)
				{
					this.BrowseErrorsEvent += new global::System.EventHandler<global::BriviNex.BaseLib.Forms.Browsing.BrowseErrorsEventArgs>(
						this.browseErrorsControl1.ProcessBrowseErrorsEvent);
					this._browseErrorControl1Added = true;
				}
			}
			else
			{
				if (this._browseErrorControl1Added)
				{
					this.BrowseErrorsEvent -= new global::System.EventHandler<global::BriviNex.BaseLib.Forms.Browsing.BrowseErrorsEventArgs>(
						this.browseErrorsControl1.ProcessBrowseErrorsEvent);
					this._browseErrorControl1Added = false;
				}
			}
			// Has to be set before the heights are calculated.
			browseErrorsControl1.ShowErrorsLabel = this._options.ShowErrorsLabel;
			// The error control's label and button options are set before the height below is
			// calculated.
			browseErrorsControl1.ErrorButtonsLocation = this._options.ErrorButtonsLocation;

			// deltaHeight stays 0 when the errors box is hidden. A negative ErrorsBoxHeight means
			// the 52-pixel default is used.
			int deltaHeight = 0;
			if (this._options.ShowErrorsBox)
			{
				if (this._options.ErrorsBoxHeight >= 0)
				{
					// Calculate the delta value.
					deltaHeight = this.exceptionPanel.Height + this._options.ErrorsBoxHeight - this.browseErrorsControl1.ErrorsBoxHeight;
				}
				else
				{
					deltaHeight = this.exceptionPanel.Height + 52 - this.browseErrorsControl1.ErrorsBoxHeight;
				}
			}

			// The box's part is bottomPanel + deltaHeight - exceptionPanel, which comes to
			// bottomPanel + wanted height - current box height. For example, 110 + (40 - 70) = 80.
			// The result is the larger of this and the buttons panel height, or 0 when neither is
			// shown.
			int height = global::System.Math.Max(this._options.ShowErrorsBox ? this.bottomPanel.Height + deltaHeight - this.exceptionPanel.Height : 0,
				this._showButtons ? this.buttonsBottomPanel.Height : 0);
			this.bottomPanel.Height = height;
			this.bottomPanel.MinimumSize = new global::System.Drawing.Size(this.bottomPanel.MinimumSize.Width, height);
			// URL detection in the error box follows DetectUrlsInRichTextBox.
			this.browseErrorsControl1.LinkClickEnabled = this._options.DetectUrlsInRichTextBox;
		}

		/// <summary>
		/// Turns each enabled expand option into its flag in _resetFormAfterShow.
		/// </summary>
		private void OptionsChangedSetResetFormOptions()
		{
			// Flags are only OR-ed in here, so a flag already in _resetFormAfterShow stays set
			// whatever the options now say.
			if (this._options.ExpandFirstLevelAfterShowForm)
			{
				this._resetFormAfterShow |= global::BriviNex.BaseLib.Forms.Browsing.BrowseNodesResetFormOptions.ExpandFirstLevel;
			}
			if (this._options.ExpandLastLevelInCurrentPathAfterShowForm)
			{
				this._resetFormAfterShow |= global::BriviNex.BaseLib.Forms.Browsing.BrowseNodesResetFormOptions.ExpandLastLevelInCurrentPath;
			}
			if (this._options.ExpandNodeOnMinimumLevelInCurrentPath)
			{
				this._resetFormAfterShow |= global::BriviNex.BaseLib.Forms.Browsing.BrowseNodesResetFormOptions.ExpandNodeOnMinimumLevelInCurrentPath;
			}
			if (this._options.ExpandAllBranchesAfterShowForm)
			{
				this._resetFormAfterShow |= global::BriviNex.BaseLib.Forms.Browsing.BrowseNodesResetFormOptions.ExpandAllBranches;
			}
		}

		/// <summary>
		/// Applies the hint colors at once. The native maximum-width call is made only after the
		/// control's handle exists.
		/// </summary>
		private void OptionsChangedSetHintOptions()
		{
			this.hintToolTip.BackColor = this._options.HintBackColor;
			this.hintToolTip.ForeColor = this._options.HintForeColor;
			if (this.IsHandleCreated)
			{
				NativeMethods.SetMaximumWidth(this.hintToolTip, this._options.HintMaximumWidth);
			}
		}

		/// <summary>
		/// Requires a non-null property grid. Both callers call it only when that grid's help pane
		/// is set to be shown.
		/// </summary>
		[global::System.Security.SecuritySafeCriticalAttribute]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands", Justification = "Assembly known safe. No values originating from outside of the assembly are used for selection of managed bridge.")]
		private static void SetPropertyGridDescriptionHeight(
			[global::JetBrains.Annotations.NotNullAttribute] global::System.Windows.Forms.PropertyGrid propertyGrid,
			int descriptionHeight)
		{
			global::BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(propertyGrid, "propertyGrid");
		}

		/// <summary>
		/// Requires a non-null list view; parentNode may be null.
		/// </summary>
		private void AddNoItemMessageToView(
			[global::JetBrains.Annotations.NotNullAttribute] global::System.Windows.Forms.ListView listView,
			[global::JetBrains.Annotations.CanBeNullAttribute] global::BriviNex.BaseLib.Forms.Browsing.BrowseNodeWithParent parentNode)
		{
			global::BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(listView, "listView");
			// Empty
		}

		/// <summary>
		/// Promises a non-null result and builds a new BrowseNodeKindBool on each call.
		/// CannotBeBrowsed negates it, and BrowseChildrenJob0 stores it per branch.
		/// </summary>
		[global::JetBrains.Annotations.NotNullAttribute]
		private global::BriviNex.BaseLib.Forms.Browsing.BrowseNodeKindBool NodeHasChildren(
			[global::JetBrains.Annotations.CanBeNullAttribute] global::System.Object parentNode)
		{
			global::BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<BrowseNodeKindBool>();

			return new BrowseNodeKindBool();
		}

		/// <summary>
		/// Returns true when obj does not resolve to a BrowseNodeWithParent or its Node is null.
		/// Otherwise it computes the node's CannotBeBrowsed flag, or reuses the cached one, and
		/// tests it for the given kinds.
		/// </summary>
		private bool CannotBeBrowsed(
			[global::JetBrains.Annotations.CanBeNullAttribute] global::System.Object obj,
			global::BriviNex.BaseLib.Forms.Browsing.BrowseNodeKinds kinds, bool force)
		{
			BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(obj);
			if (nodeWithParent != null)
			{
				object nodeBrowsed = nodeWithParent.Node;
				if (nodeBrowsed == null)
				{
					// For a null node, force resets the cached flag to a new BrowseNodeKindBool,
					// but the answer is still true.
					if (force)
						nodeWithParent.CannotBeBrowsed = new BrowseNodeKindBool();
					return true;
				}

				// The flag is recomputed only when forced or still unknown. Nodes below
				// _minimumLevel get BrowseNodeKindBool(true, true); other nodes get the inverse of
				// NodeHasChildren. The result is stored on the node for later calls.
				if (force || nodeWithParent.CannotBeBrowsed.IsUnknown)
					nodeWithParent.CannotBeBrowsed = this._minimumLevel > nodeWithParent.Level ?
						new BrowseNodeKindBool(true, true) : NodeHasChildren(nodeBrowsed).Not();
				return nodeWithParent.CannotBeBrowsed.IsTrue(kinds);
			}

			return true;
		}

		/// <summary>
		/// Fetches the children for one node and posts them to the UI. UpdateGuid[0] being
		/// non-empty requests branches, and UpdateGuid[1] being non-empty requests leaves. After
		/// each slow call the job checks _isActive and that prms.IsActiveGuid still equals
		/// _isActiveGuid, and stops passing results on once either check fails.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "It is merely a longer method.")]
		private void BrowseChildrenJob0(
			[global::JetBrains.Annotations.CanBeNullAttribute] object parameters)
		{
			// A missing or wrongly typed parameter, or a null UpdateGuid, ends the job without
			// posting anything.
			var prms = parameters as BrowseNodesControl.BrowseChildrenJob0Parameters;
			if (prms == null)
				return;
			BrowseNodeWithParent nodeWithParent = prms.NodeWithParent;
			if (prms.UpdateGuid == null)
				return;
			if (nodeWithParent != null)
			{
				var errorBranchesMessage = new BrowseErrorCollection();
				var errorLeavesMessage = new BrowseErrorCollection();
				IEnumerable<object> branches = null;
				System.Collections.Generic.Dictionary<object, BrowseNodeKindBool> branchesWithHasChildren = null;
				IEnumerable<object> leaves = null;
				object nodeBrowsed = nodeWithParent.Node;
				int level = nodeWithParent.Level;
				// Only element 0 is read here; element 1 is read only in the normal-level path
				// below.
				bool considerBranches = !prms.UpdateGuid[0].Equals(System.Guid.Empty);
				BrowseNodeKinds kindsToRemove = BrowseNodeKinds.None;
				// For the cache root and for levels below _minimumLevel, nothing is browsed. The
				// only child taken is the element of _newCurrentPath at this level's index.
				if (nodeWithParent.IsCacheRoot || level < this._minimumLevel)
				{
					// The path needs more than level elements. For example, level 2 needs at least
					// 3, so ElementAt(level) exists.
					if (this._newCurrentPath.Count() <= level)
						throw new InvalidOperationException(this.GetMessage(BrowseNodesTextId.ErrCurrentPathTooShortForMinimumLevelTextFormat,
							BrowseNodeWithParent.ConvertToDisplayString(this._browsePresentation, this._nodePresentation, this._newCurrentPath), this._minimumLevel));
					if (considerBranches)
					{
						object nextNode = this._newCurrentPath.ElementAt(level);
						if (nextNode == null)
							throw new InvalidOperationException(this.GetMessage(BrowseNodesTextId.ErrCurrentPathContainsNullNodeTextFormat, null));
						branches = new List<object> { nextNode, };
						// One level above the minimum, if the next path node is a branch, its
						// has-children value is computed now and passed along with it.
						if (level == this._minimumLevel - 1 && this._browseable.IsBranch(nodeBrowsed, nextNode))
						{
							// Mark the next branch node resulting from the expanding
							// as already having checked whether it has children.
							branchesWithHasChildren =
								new System.Collections.Generic.Dictionary<object, BrowseNodeKindBool>(BriviNex.BaseLib.Collections.Generic.ReferenceEqualityComparer<object>.Instance);
							branchesWithHasChildren.Add(nextNode, this.NodeHasChildren(nextNode));
						}
					}
				}
				else
				{
					// A null node falls through to posting empty results.
					if (nodeBrowsed != null)
					{
						bool considerLeaves = !prms.UpdateGuid[1].Equals(System.Guid.Empty);
						// Force is passed whenever either kind is requested, so the cached flag
						// read on the next lines is freshly computed.
						if (((nodeWithParent.Kinds & BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch) &&
							!this.CannotBeBrowsed(nodeWithParent, BrowseNodeKinds.All, considerBranches || considerLeaves) &&
							nodeWithParent.Level >= _minimumLevel)
						{
							if (considerBranches && !nodeWithParent.CannotBeBrowsed.IsTrue(BrowseNodeKinds.Branch))
							{
								System.Collections.Generic.IEnumerable<System.Exception> exceptions;
								this._browseable.BrowseBranches(nodeBrowsed,
									BrowseNodeWithParent.GetFilter(this._nodePresentation, BrowseNodeWithParent.KindIndex.Branches, nodeWithParent,
										false, this._predefinedFilters),
									out branches, out exceptions);
								// This check follows the possibly slow BrowseBranches call, so a
								// superseded job builds no dictionary and reports no errors.
								if (this._isActive && prms.IsActiveGuid.Equals(this._isActiveGuid))
								{
									int branchesCount = branches.Count();
									// Keys are compared by reference, so distinct objects that
									// compare equal stay separate entries. Adding the same
									// reference twice would make Dictionary.Add throw.
									branchesWithHasChildren = new System.Collections.Generic.Dictionary<object, BrowseNodeKindBool>(BriviNex.BaseLib.Collections.Generic.ReferenceEqualityComparer<object>.Instance);
									for (int i = 0; i < branchesCount; i++)
									{
										// Checked again for each item, so a superseded job skips
										// the remaining NodeHasChildren calls, although the loop
										// still counts through.
										if (this._isActive && prms.IsActiveGuid.Equals(_isActiveGuid))
										{
											// Enumerable.ElementAt call, combined with Dictionary element access, uses approximately quadratic algorithm.
											// However, the list is typically shortened by filters, and it is difficult to get rid of calling ElementAt
											// due to interface API. Therefore we will not do anything about it.
											object branch = branches.ElementAt(i);
											// Null entries from the browse result get no
											// has-children entry.
											if (branch != null)
												branchesWithHasChildren.Add(branch, this.NodeHasChildren(branch));
										}
									}
									// This one can be done synchronously.
									// While we have data handy, here would be a convenient place to check whether we got some errors.
									// However, we have to do something important first: Make sure we're not too late with current update!
									if (this._isActive && prms.IsActiveGuid.Equals(this._isActiveGuid))
										this.BrowseChildrenJob0ErrorMessages(nodeWithParent, exceptions, BrowseErrorKind.Branch,
											errorBranchesMessage, prms.IsActiveGuid);
									// Do not display the Branches list if it has no item.
									if (this._isActive && prms.IsActiveGuid.Equals(this._isActiveGuid) &&
										!nodeWithParent.IsFilterApplied(this._nodePresentation, BrowseNodeKinds.Branch))
									{
										// The Branch bit is set when IsFilterApplied reports false
										// for branches. DoPopulateListViews receives it as
										// kindsToRemove.
										kindsToRemove = kindsToRemove | BrowseNodeKinds.Branch;
									}
								}
							}
							// Leaves are browsed only after the branch step, only while the job is
							// still current, and only if the cached flag allows leaves.
							if (considerLeaves && this._isActive && prms.IsActiveGuid.Equals(this._isActiveGuid) &&
								!nodeWithParent.CannotBeBrowsed.IsTrue(BrowseNodeKinds.Leaf))
							{
								System.Collections.Generic.IEnumerable<System.Exception> exceptions;
								this._browseable.BrowseLeaves(nodeBrowsed,
									BrowseNodeWithParent.GetFilter(this._nodePresentation, BrowseNodeWithParent.KindIndex.Leaves, nodeWithParent,
										false, this._predefinedFilters),
									out leaves, out exceptions);
								if (this._isActive && prms.IsActiveGuid.Equals(this._isActiveGuid))
									this.BrowseChildrenJob0ErrorMessages(nodeWithParent, exceptions, BrowseErrorKind.Leaf,
										errorLeavesMessage, prms.IsActiveGuid);
								// Do not display the Leaves list if it has no item.
								if (this._isActive && prms.IsActiveGuid.Equals(this._isActiveGuid) &&
									!nodeWithParent.IsFilterApplied(this._nodePresentation, BrowseNodeKinds.Leaf))
								{
									// The same rule applies as for branches, now reading
									// IsFilterApplied for leaves.
									kindsToRemove = kindsToRemove | BrowseNodeKinds.Leaf;
								}
							}
						}
					}
				}

				// BeginInvoke queues DoPopulateListViews on the control's UI thread. The lambda
				// captures the collected lists, the error collections and IsActiveGuid.
				if (this._isActive && prms.IsActiveGuid.Equals(this._isActiveGuid))
					this.BeginInvoke(new global::System.Windows.Forms.MethodInvoker(
						() => this.DoPopulateListViews(nodeWithParent, branches, branchesWithHasChildren, leaves, errorBranchesMessage,
						errorLeavesMessage, kindsToRemove, prms.IsActiveGuid)));
			}
		}

		/// <summary>
		/// Requires non-null exceptions and errorMessages; nodeWithParent may be null. Callers call
		/// it only while the job's IsActiveGuid still matches, and pass that Guid in.
		/// </summary>
		private void BrowseChildrenJob0ErrorMessages(
			[global::JetBrains.Annotations.CanBeNullAttribute] global::BriviNex.BaseLib.Forms.Browsing.BrowseNodeWithParent nodeWithParent,
			[global::JetBrains.Annotations.NotNullAttribute] global::System.Collections.Generic.IEnumerable<global::System.Exception> exceptions, global::BriviNex.BaseLib.Forms.Browsing.BrowseErrorKind kind,
			[global::JetBrains.Annotations.NotNullAttribute] global::BriviNex.BaseLib.Forms.Browsing.BrowseErrorCollection errorMessages, Guid isActiveGuid)
		{
			global::BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(exceptions, "exceptions");
			global::BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(errorMessages, "errorMessages");
			// Empty
		}
	}
}
