using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
	internal partial class BrowseNodesControl: UserControl, IBrowseNodesControl
	{
		#region Private methods

		private void SetSpecialStyle([NotNull] object obj, [CanBeNull] Control owner)
		{
			SetSpecialStyle(obj, /*resetTreeNodeBackupStyleAndUpdateAll=*/ true, /*setTreeNodeWorking=*/ false, /*setHighLight=*/ false, owner);
		}

		/// <summary>
		/// Tree nodes get the working style first and the search highlight on top of it. The look
		/// they had before styling is kept in TreeNodeStyleBackup. A list item is only highlighted,
		/// and only while a tree node is selected.
		/// </summary>
		private void SetSpecialStyle([NotNull] object obj, bool resetTreeNodeBackupStyleAndUpdateAll, bool setTreeNodeWorking, bool setHighLight, [CanBeNull] Control owner)
		{
			BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(obj);

			var treeNode = obj as TreeNode;
			if (treeNode is not null)
			{
				// TreeNode

				if (resetTreeNodeBackupStyleAndUpdateAll && nodeWithParent is not null)
					nodeWithParent.TreeNodeStyleBackup = null;

				// The backup is captured only when none exists yet. Later calls reuse it, so it
				// keeps the unstyled look rather than an already styled one.
				bool updateBackupStyle = false;
				BrowseNodeStyle styleBackup = nodeWithParent?.TreeNodeStyleBackup;
				BrowseNodeStyle modifiedStyle = null;

				if (setTreeNodeWorking || (resetTreeNodeBackupStyleAndUpdateAll && nodeWithParent?.TreeNodeWorking is true))
				{
					if (styleBackup is null)
					{
						styleBackup = new BrowseNodeStyle(treeNode);
						updateBackupStyle = true;
					}

					modifiedStyle = new BrowseNodeStyle(treeNode, treeNode.TreeView?.Font, nodesTreeView.BackColor);
					modifiedStyle.SetStyle(_options.TreeWorkingNodeAddFontStyle, FontStyle.Regular,
						_options.TreeWorkingNodeForeColor, _options.TreeWorkingNodeBackColor, Color.Empty);
				}

				if (_searchEngine is not null)
				{
					if (setHighLight || _searchEngine.IsHighlighted(new BrowseNodeVisualLink(treeNode, treeNode.TreeView is not null)))
					{
						if (styleBackup is null)
						{
							styleBackup = new BrowseNodeStyle(treeNode);
							updateBackupStyle = true;
						}

						// The working style built above is reused, so the highlight is applied
						// over it rather than replacing it.
						modifiedStyle ??= new BrowseNodeStyle(treeNode, treeNode.TreeView?.Font, nodesTreeView.BackColor);

						_searchEngine.ModifyNodeStyle(modifiedStyle);
					}
				}

				if (updateBackupStyle && nodeWithParent is not null)
					nodeWithParent.TreeNodeStyleBackup = styleBackup;

				// A node that is neither working nor highlighted is left untouched here.
				modifiedStyle?.SetStyleOf(treeNode);
			}
			else
			{
				// ListViewItem
				var listViewItem = obj as ListViewItem;
				if (listViewItem is not null)
				{
					BrowseNodeStyle modifiedStyle;

					if ((_searchEngine is not null) && (nodeWithParent is not null))
					{
						// An item not yet added to a ListView has a null ListView, so the owner
						// passed in stands in for it.
						if (((listViewItem.ListView ?? owner) == nodesListView) && (nodesTreeView.SelectedNode is not null))
						{
							if (setHighLight || _searchEngine.IsHighlighted(new BrowseNodeVisualLink(nodeWithParent, nodesTreeView.SelectedNode, listViewItem.ListView is not null)))
							{
								modifiedStyle = new BrowseNodeStyle(listViewItem, nodesListView.Font);
								_searchEngine.ModifyNodeStyle(modifiedStyle);
								modifiedStyle.SetStyleOf(listViewItem);
							}
						}
					}
				}
			}
		}

		[NotNull]
		[LocalizationRequired(true)]
		private static string GetTreeNodeTextWithNumberOfChildrenThatAreViewed([NotNull] IBrowsePresentation browsePresentation, [NotNull] BrowseNodeWithParent nodeWithParent, bool treeNodeHasPlusSign)
		{
			// Nodes without the Branch kind show their plain text with no counts.
			if((nodeWithParent.Kinds & BrowseNodeKinds.Branch) != BrowseNodeKinds.Branch)
				return nodeWithParent.TreeNodeText ?? "";

			// Calculate the number of children
			int[] nChildren = nodeWithParent.GetNumberOfChildrenThatAreViewed();
			// A negative count means the number is not known.
			// GetNumberOfChildrenThatAreViewed gives the branch count first, then the leaf count.
			int nBranches = nChildren[0];
			int nLeaves = nChildren[1];

			// Decide what text is to be put after a tree node - leaves or branches. GetMessage formats the text with
			// the counts it is given (the texts hold the counts only, the leaves or the branches first).
			string countsText;
			if((treeNodeHasPlusSign == false && nBranches == 0) || nBranches < 0)
			{
				countsText = nLeaves < 0 ?
					GetMessage(browsePresentation, BrowseNodesTextId.TreeNodeNumberOfChildrenIsUnknownTextFormat, nLeaves):
					GetMessage(browsePresentation, BrowseNodesTextId.TreeNodeNumberOfLeavesTextFormat, nLeaves);
			}
			else
			{
				countsText = nLeaves < 0 ?
					GetMessage(browsePresentation, BrowseNodesTextId.TreeNodeNumberOfBranchesTextFormat, nBranches):
					GetMessage(browsePresentation, BrowseNodesTextId.TreeNodeNumberOfBranchesAndLeavesTextFormat, nBranches, nLeaves);
			}

			// Produce the text: the caption, followed by the counts
			return (nodeWithParent.TreeNodeText ?? "") + " " + countsText;
		}

		private void turnLegendPaneOnOffToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			// Set it according to the current state (toggle it)
			TurnLegendPaneOnOff(!turnLegendPaneOnOffToolStripMenuItem.Checked);
		}

		private void TurnLegendPaneOnOff(bool on)
		{
			// Check the state
			if (!turnLegendPaneOnOffToolStripMenuItem.Available)
				return;

			// With pane descriptors, the legend pane handles hiding itself and no splitter or dock
			// change is made.
			if (_usePaneDescriptors)
			{
				_legendPane.TurnOnOff(on);
				turnLegendPaneOnOffToolStripMenuItem.Checked = on;
				return;
			}

			if (!on)
			{
				// Turn off
				if (_options.LegendPaneVariableHeightAllowed)
				{
					// Split position method
					_originalLegendSplitterPosition = legendSplitter.SplitPosition;
					// A split position of 0 hides the pane. The previous position is kept so it
					// can be restored.
					legendSplitter.SplitPosition = 0;
				}
				else
				{
					// Visibility and dock method
					SetVisibleAndDock(legendPanel, false, DockStyle.Bottom);
				}

				turnLegendPaneOnOffToolStripMenuItem.Checked = false;
			}
			else
			{
				// Turn on
				if (_options.LegendPaneVariableHeightAllowed)
				{
					// Split position method
					legendSplitter.SplitPosition = _originalLegendSplitterPosition == 0
						? _options.LegendBoxHeight +
						  legendPanel.Padding.Top + legendPanel.Padding.Bottom +
						  (_options.ShowLegendLabel ? legendLabel.Height : 0)
						: _originalLegendSplitterPosition;
				}
				else
				{
					// Visibility and dock method
					SetVisibleAndDock(legendPanel, true, DockStyle.Bottom);
				}

				turnLegendPaneOnOffToolStripMenuItem.Checked = true;
			}
		}

		private void UpdateLegend()
		{
			// Can only be if it's BrowseTypeDescriptions
			if(_typeDescriptions?.IconGuidInformationsChanged ?? false)
			{
				// Redraw
				UpdateLegendListView();
				// Just redrawn
				_typeDescriptions.IconGuidInformationsChanged = false;
			}
		}

		private void UpdateLegend_BrowseNodeViewChanged([NotNull] BrowseNodeViewEventArgs e)
		{
			switch(e.Event)
			{
				// One flag, not a counter, so the first EndUpdate lifts the suspension even if
				// BeginUpdate came more than once.
				case BrowseNodeViewEventArgs.BrowseNodeEvent.BeginUpdate:
					// We are in the BeginUpdate state
					_updateLegendByViewChangeSuspended = true;
					break;
				// EndUpdate always refreshes once, catching adds and removes skipped while
				// suspended.
				case BrowseNodeViewEventArgs.BrowseNodeEvent.EndUpdate:
					// We are just coming out of the BeginUpdate state
					_updateLegendByViewChangeSuspended = false;
					// ... and so we need to update
					UpdateLegend();
					break;
				case BrowseNodeViewEventArgs.BrowseNodeEvent.AddedNode:
					// Some node just changed
					if(!_updateLegendByViewChangeSuspended)
						UpdateLegend();
					break;
				case BrowseNodeViewEventArgs.BrowseNodeEvent.RemovedNode:
					// Some node just changed
					if(!_updateLegendByViewChangeSuspended)
						UpdateLegend();
					break;
			}
		}

		/// <summary>
		/// Updates the list of information in legendListView.
		/// </summary>
		private void UpdateLegendListView()
		{
			legendListView.BeginUpdate();

			legendListView.Items.Clear();
			legendListView.Groups.Clear();

			if(_typeDescriptions is not null)
			{
				foreach(var iconGuidInformation in _typeDescriptions.IconGuidInformations)
				{
					// Create the item
					var item = new ListViewItem(iconGuidInformation.DisplayName);
					if(iconGuidInformation.Description != null)
					{
						// Add tooltip
						item.ToolTipText = iconGuidInformation.Description;
					}

					// Add icon
					item.ImageKey = iconGuidInformation.IconGuid.ToString();

					// Add optional category
					if(iconGuidInformation.Category != null)
					{
						// Groups are looked up by key. Key and header are both the category, so
						// items of one category share one group.
						var group = legendListView.Groups[iconGuidInformation.Category];
						if(group == null)
						{
							group = new ListViewGroup(iconGuidInformation.Category, iconGuidInformation.Category);
							legendListView.Groups.Add(group);
						}
						// Associate the item with the "group"
						item.Group = group;
					}

					// Add item to the listview
					legendListView.Items.Add(item);
				}
			}

			// Sort groups
			var groups = new ListViewGroup[legendListView.Groups.Count];
			// Groups are sorted only after all are created. They are then cleared and re-added in
			// order, and the items keep their group references.
			legendListView.Groups.CopyTo(groups, 0);
			Array.Sort(groups, new Collections.Internal.StringLogicalComparer());
			legendListView.Groups.Clear();
			legendListView.Groups.AddRange(groups);

			legendListView.EndUpdate();
		}

		#endregion

		#region Private static methods

		[UsedImplicitly]
		private static void ClassInvariant()
		{
		}

		[NotNull]
		private static Thread CreateSafeBackgroundThread([NotNull] Action<object> start, [NotNull] string name)
		{
			var thread = ThreadUtilities.CreateProtected(obj => { start(obj); });
			// As a background thread it does not keep the process alive.
			thread.IsBackground = true;
			thread.Name = name;
			return thread;
		}

		private static void AddSupportForIBrowseContent([NotNull] ListView listView, bool drawDefault = true)
		{
			// The Draw events below are raised only when OwnerDraw is set.
			listView.OwnerDraw = true;

			listView.DrawSubItem += (_, args) =>
			{
				if(args is not null)
				{
					if(args.SubItem is IBrowseContent browseContent)
					{
						// This is needed if Details view is used, the information about sub items can be updated on an as-needed basis, if Bounds are empty
						bool isSubItemEmpty = args.SubItem.Bounds.IsEmpty;
						// Remember original value
						string originalText = isSubItemEmpty ? args.SubItem.Text : null;
						// Try specific value
						browseContent.ValidateContent();
						// If changed
						if(isSubItemEmpty && !String.Equals(originalText, args.SubItem.Text))
						{
							// Force visual update:
							// NOTE: This kludge is not necessary for SubItemPainting, because that event is raised
							// more often (on every pass?) and the new info appears magically on repaint.
							// Also need to tell Windows Forms to repaint the item:
							// - Setting ForeColor would repaint it all
							// - Setting the Text also seems to work and not mess up the display.
							// - Need to repaint immediately (with Invalidate()) when inside a Timer.
							var subItems = args.Item?.SubItems[0];
							if(subItems is not null) // Do not bother when it's a column header
								subItems.Text = subItems.Text;
						}
					}
					// Follow parameter
					args.DrawDefault = drawDefault;
				}
			};

			listView.DrawColumnHeader += (_, args) =>
			{
				// Not interested in column header
				if(args is not null)
					args.DrawDefault = true;
			};

			listView.DrawItem += (sender, args) =>
			{
				if(sender is ListView listView)
				{
					// Not interested in Details, does not make sense to call Validate()
					if(listView.View != View.Details)
					{
						if(args is not null)
						{
							// Follow parameter
							args.DrawDefault = drawDefault;
							if(listView.View == View.Tile)
							{
								// NOTE: This is so that it updates the content *before* drawing the item, to avoid flickering.
								if(args.Item is not null)
								{
									foreach(object item in args.Item.SubItems)
									{
										if(item is IBrowseContent browseContent)
											browseContent.ValidateContent();
									}
								}
							}
						}
					}
				}
			};
		}

		#endregion

		#region Construction and Destruction

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				// The search engine is disposed and the fields nulled before the base class
				// disposes the controls.
				_searchEngine?.Dispose();
				_searchEngine = null;
				_nodesTreeViewEnhancer = null;
				_nodesListViewEnhancer = null;
			}
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion
	}
}
