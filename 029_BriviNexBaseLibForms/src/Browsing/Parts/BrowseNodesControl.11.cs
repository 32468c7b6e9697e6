/*
 * Walks the browse tree along a requested path, one element per step, driven by callbacks that the
 * node cache fires once a node's children have loaded. SetPath registers a SetPathWaitFor callback
 * on _cacheRoot and starts loading the root. Call then routes each returning callback to its
 * handler. SetPathWaitForCallBack finds or adds the element at the current index and either
 * re-registers itself for the next index or, at the end, selects or focuses the node and forwards
 * the nested callback. AddSubtreeCallBack uses the same load-then-callback loop to visit a queue
 * of tree nodes. _isActiveGuid is stamped on every callback and checked in Call, so only callbacks
 * carrying the current guid take effect.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
/////////////////////////////////////////////////////////////////////////
/// <summary>
/// A control that allows the user to browse (explore) a collection of nodes (abstract items) represented
/// by their labels.
/// </summary>
/////////////////////////////////////////////////////////////////////////

// Design-time support via DesignableAttribute
[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]

[ToolboxItem(false)]
[Designable]

// Complexity, coupling allowed
[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")] // Needed

// Testers
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
internal partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl, IBrowseErrorsProducer, IBrowsePresentationHost
{
	private void SetPath([CanBeNull] IEnumerable<object> currentPath, BrowseTerminalNodePlace terminalNodePlace, bool waitForSelect,
		[CanBeNull] BrowseNodesCallBackParameters callBackPrms, Guid setCurrentPathLineGuid,
		bool showWorkingMessageInListView = false, bool useTerminalNodePlace = false)
	{
		// Picks the step function from two flags. For example, waitForSelect true with
		// useTerminalNodePlace false gives SetPathWaitForPath, and waitForSelect false with
		// useTerminalNodePlace true gives SetPathWaitForLeavesViewUsePlace.
		BrowseNodesCallBackFunction function =
			useTerminalNodePlace
				? waitForSelect ? BrowseNodesCallBackFunction.SetPathWaitForPathUsePlace : BrowseNodesCallBackFunction.SetPathWaitForLeavesViewUsePlace
				: waitForSelect ? BrowseNodesCallBackFunction.SetPathWaitForPath : BrowseNodesCallBackFunction.SetPathWaitForLeavesView;
		// A non-null path is copied into a new list and the walk starts at index 0. A null path
		// uses index -1, so the step handler skips the element search and goes straight to its end
		// branch, where index + 1 = 0 is compared with _minimumLevel.
		if (currentPath != null)
			_cacheRoot.SetCallBack(BrowseNodeKinds.Branch, Call,
			    new SetPathWaitForCallBackParameters(function, _isActiveGuid, setCurrentPathLineGuid,
					new List<object>(currentPath), terminalNodePlace, 0, null, callBackPrms));
		else
			_cacheRoot.SetCallBack(BrowseNodeKinds.Branch, Call,
			    new SetPathWaitForCallBackParameters(function, _isActiveGuid, setCurrentPathLineGuid,
					null, terminalNodePlace, -1, null, callBackPrms));
		// To start the process of browsing the root node, just call "BrowseChildrenFrom" for me as the parent
		BrowseChildrenFrom(null, BrowseNodeKinds.Branch, false, false, BrowseNodeKinds.None, false, false);
		// The working message is started only when the caller asked for it, the walk waits for a
		// selection, and the list view shows at least one node kind. The single & still evaluates
		// both flags.
		if (showWorkingMessageInListView & waitForSelect && (_showListNodeKinds  !=  BrowseNodeKinds.None))
		{
            // Little hack, so as not to start background thread later and not to spent precious time:
            _selectedTreeNode = new TreeNode();
			// The thread is marked as background, and the thread object is passed into its own
			// start parameters together with the current _isActiveGuid and the display delay.
			// _lastListViewThread keeps a reference to it as the latest list-view thread.
			_lastListViewThread = new Thread(ShowWorkingMessageWait) { IsBackground = true };
            _lastListViewThread.Start(new ShowWorkingMessageWaitParameters(_lastListViewThread,
				_delayForDisplayingWorkingTextAfterSetCurrentPath, _isActiveGuid));
		}
	}

	/// <summary>
	/// Checks that type is non-null and returns BrowseNodeKinds.None whatever parent and
	/// allowedKinds are. With this result, SetPathWaitForCallBack does not take its add-new-node
	/// branch.
	/// </summary>
	private BrowseNodeKinds GetAddableKinds([CanBeNull] TreeNode parent, BrowseNodeKinds allowedKinds, [NotNull] Type type)
	{
		ContractUtils.RequiresNotNull(type, nameof(type));

		BrowseNodeKinds retVal = BrowseNodeKinds.None;
		return retVal;
	}

	/// <summary>
	/// Checks both arguments for null and returns null. SetPathWaitForCallBack then relies on
	/// FindTreeNodeByNode and wraps a new TreeNode only when this result is non-null.
	/// </summary>
	[CanBeNull]
	private BrowseNodeWithParent AddNewNode([NotNull] TreeNode parent, [NotNull] object node, BrowseNodeKinds kinds)
	{
		ContractUtils.RequiresNotNull(parent, nameof(parent));
		ContractUtils.RequiresNotNull(node, nameof(node));

		BrowseNodeWithParent retVal = null;
		return retVal;
	}

	/// <summary>
	/// Central dispatcher for every cache callback. Each case casts prms to its own parameter type
	/// and returns silently if the cast fails. A function with no case does nothing.
	/// </summary>
	internal void Call([CanBeNull] BrowseNodesCallBackParameters prms, bool isReCall = false)
	{
		// Mask all callbacks from other "browsings"
		if (prms == null)
			return;

		// A callback carrying a guid other than the current _isActiveGuid is ignored, even if its
		// function is valid.
		if (!_isActiveGuid.Equals(prms.IsActiveGuid))
			return;

		BrowseNodesCallBackFunction fn = prms.Function;
		switch (fn)
		{
			case BrowseNodesCallBackFunction.EndOfSetCurrentPath:
				EndOfSetCurrentPathCallBackParameters prmEndOfSetCurrentPath = prms as EndOfSetCurrentPathCallBackParameters;
				if (prmEndOfSetCurrentPath == null)
					return;
				// Ends the setting-current-path status with the reached path, raises the
				// current-path update, then continues the chain with the nested parameters.
				SetStatus(BrowseNodesControlStatus.SettingCurrentPath, false, prmEndOfSetCurrentPath.CurrentPath);
				UpdateEventCurrentPath();
				Call(prmEndOfSetCurrentPath.CallBackPrms);
				return;
			case BrowseNodesCallBackFunction.ReCall:
				ReCallCallBackParameters prmReCall = prms as ReCallCallBackParameters;
				if (prmReCall == null)
					return;
				// Reruns the wrapped parameters with isReCall set, which tells
				// SetPathWaitForCallBack that the parent's children were just loaded. It therefore
				// skips its load-and-wait step instead of requesting the same load again.
				Call(prmReCall.CallBackPrms, true);
				return;
			case BrowseNodesCallBackFunction.FocusNode:
				FocusNodeCallBack(prms);
				return;
			case BrowseNodesCallBackFunction.SetPathWaitForPath:
			case BrowseNodesCallBackFunction.SetPathWaitForLeavesView:
			case BrowseNodesCallBackFunction.SetPathWaitForPathUsePlace:
			case BrowseNodesCallBackFunction.SetPathWaitForLeavesViewUsePlace:
			// AddNodePath uses the same path walker as the set-path functions. It differs only in
			// how errors are worded and in that it ends by forwarding the nested callback.
			case BrowseNodesCallBackFunction.AddNodePath:
				SetPathWaitForCallBack(prms, isReCall);
				return;
			case BrowseNodesCallBackFunction.ResetForm:
				ResetFormCallBackParameters prmResetForm = prms as ResetFormCallBackParameters;
				if (prmResetForm == null)
					return;
				ResetForm(prmResetForm.ResetFormOptions, prmResetForm.CallBackPoint, prmResetForm.LineGuid);
				return;
			case BrowseNodesCallBackFunction.AddNewNodeContinue:
				AddNewNodeContiueCallBackParameters prmAddNewNodeContinue = prms as AddNewNodeContiueCallBackParameters;
				if (prmAddNewNodeContinue == null)
					return;
				AddNewNodeContinue(prmAddNewNodeContinue.NewNode);
				return;
			case BrowseNodesCallBackFunction.AddNodePathContinue:
				AddNodePathContinueCallBackParameters prmAddNodePathContinue = prms as AddNodePathContinueCallBackParameters;
				if (prmAddNodePathContinue == null)
					return;
				// Resumes adding the remaining node paths from the stored Index.
				AddNodePaths(prmAddNodePathContinue.NodePaths, prmAddNodePathContinue.Variety, prmAddNodePathContinue.Filters, prmAddNodePathContinue.LineGuid, prmAddNodePathContinue.Index);
				return;
			case BrowseNodesCallBackFunction.AddSubtree:
				AddSubtreeCallBack(prms);
				return;
			case BrowseNodesCallBackFunction.RemoveUnusedImages:
				RemoveUnusedImagesCallBackParameters prmRemoveUnusedImages = prms as RemoveUnusedImagesCallBackParameters;
				// Image cleanup is skipped when there are no type descriptions.
				if (prmRemoveUnusedImages == null || _typeDescriptions == null)
					return;
				_typeDescriptions.RemoveUnusedImages(prmRemoveUnusedImages.ImageGuidToRemove);
				return;
			case BrowseNodesCallBackFunction.ExpandAll:
				ExpandAllCallBackParameters prmExpandAll = prms as ExpandAllCallBackParameters;
				if (prmExpandAll == null)
					return;
				ExpandAll(prmExpandAll.TreeNode, prmExpandAll.Count);
				return;
			case BrowseNodesCallBackFunction.CollapseSublevel:
				CollapseSublevelCallBackParameters prmCollapseSublevel = prms as CollapseSublevelCallBackParameters;
				if (prmCollapseSublevel == null)
					return;
				CollapseSublevel(prmCollapseSublevel.TreeNode);
				return;
		}
	}

	/// <summary>
	/// Processes one path element per invocation: the element at prms.Index, searched under
	/// prms.Parent. It continues either by calling Call directly with index + 1 or by registering a
	/// callback and triggering a load, so the whole walk is a chain of these invocations.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
	[SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmantainableCode")]
	private void SetPathWaitForCallBack([CanBeNull] BrowseNodesCallBackParameters parameters, bool isReCall)
	{
		SetPathWaitForCallBackParameters prms = parameters as SetPathWaitForCallBackParameters;
		if (prms != null)
		{
			// 0 means no error. 2 means a manually added path hit a missing element above the
			// minimum level. 1 means the walk cannot continue (node not found or not a branch).
			// Any non-zero value ends in SetPathWaitForCallBackEAfterError.
			int isError = 0;
			TreeNode parent = prms.Parent;
			List<object> currentPath = prms.CurrentPath;
			int index = prms.Index;
			BrowseNodesCallBackParameters encapsulatedParams = prms.CallBackPrms;
			var errorMessages = prms.ErrorMessages;
			object currentPathElement = null;
			// The element stays null for a null path or an index past its end, including the -1
			// start used for a null path.
			if (currentPath != null && index < currentPath.Count)
				currentPathElement = currentPath[index];
			// Intermediate elements are searched as branches. Only the terminal element gets its
			// actual kinds below.
			BrowseNodeKinds kinds = BrowseNodeKinds.Branch;
			bool nodeWithBranchFilter = false;
			// Functions other than AddNodePath keep ManuallyAdded as their variety.
			AddNodeVariety variety = AddNodeVariety.ManuallyAdded;
			// The terminal element is the last one in the path, and only when its level (index + 1)
			// has reached _minimumLevel. For example, with _minimumLevel 2 and a path of two
			// elements, index 1 is terminal; with a path of one element, index 0 is below the
			// minimum and is not.
			bool terminalNode = (index + 1 >= _minimumLevel && currentPath != null && index + 1 == currentPath.Count);   // Little confusing: _minimumLevel is in UI levels, 'index' is zero-based.
			if (prms.Function == BrowseNodesCallBackFunction.AddNodePath)
			{
				AddNodePathContinueCallBackParameters prm = prms.CallBackPrms as AddNodePathContinueCallBackParameters;
				if (prm != null)
				{
					// A manually added last element skips the wait for loaded children below.
					if (currentPath != null && index + 1 == currentPath.Count)
						nodeWithBranchFilter = prm.Variety == AddNodeVariety.ManuallyAdded;
					variety = prm.Variety;
				}
			}
			BrowseNodeKinds currentPathKinds = BrowseNodeKinds.None;
			if (currentPathElement != null)
			{
				// For the terminal element, the kinds are read from _browseable for that element
				// under its parent, so the search and the load below target what the element
				// really is.
				if (terminalNode)
				{
					kinds = BrowseNodeWithParent.RetrieveKinds(_browseable,
	                    BrowseNodeWithParent.GetNode(parent), currentPathElement);
					currentPathKinds = kinds;
				}
				// If the parent's children of these kinds are not loaded yet, a ReCall carrying
				// these same parameters is registered and loading starts. When loading finishes,
				// Call reruns this step with isReCall true, and the search proceeds.
				if (!isReCall && !nodeWithBranchFilter)
				{
					BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(parent);
					if (nodeWithParent != null && !nodeWithParent.IsUpdated(kinds))
					{
						nodeWithParent.SetCallBack(kinds, Call, new ReCallCallBackParameters(prms, _isActiveGuid, prms.LineGuid));
						BrowseChildrenFrom(parent, kinds, false, false, BrowseNodeKinds.None, false, false);
						return;
					}
				}
			}
			// The last argument is true only for the Selected variety.
			TreeNode newParent = FindTreeNodeByNode(parent, currentPathElement, kinds, variety == AddNodeVariety.Selected);
			// Runs only for a real index whose element was not found among the parent's tree
			// nodes.
			if (index >= 0 && newParent == null)
			{
				if (parent != null && currentPathElement != null)
				{
					// Example: with _minimumLevel 3, a manually added path missing its element at
					// index 0 gives 0 + 1 < 3, so error 2 is raised instead of adding a node.
					if (index + 1 < _minimumLevel && variety == AddNodeVariety.ManuallyAdded)   // Little confusing: _minimumLevel is in UI levels, 'index' is zero-based.
						isError = 2;
					else
					{
						BrowseNodeKinds addableKinds = BrowseNodeKinds.None;
						// Adding is considered only at or below the minimum level, where the
						// element can be a leaf.
						if (index + 1 >= _minimumLevel)     // Little confusing: _minimumLevel is in UI levels, 'index' is zero-based.
							// It is a leaf, it might be allowed to add
							addableKinds = GetAddableKinds(parent, kinds, currentPathElement.GetType());
						if (addableKinds != BrowseNodeKinds.None)
						{
							if (currentPathKinds == BrowseNodeKinds.None)
								currentPathKinds = BrowseNodeWithParent.RetrieveKinds(_browseable,
									BrowseNodeWithParent.GetNode(parent), currentPathElement);
							// Once adding is allowed, the element's real kinds are used for both
							// the add and the re-search.
							addableKinds = currentPathKinds;
							BrowseNodeWithParent newNodeWithParent = AddNewNode(parent, currentPathElement, addableKinds);
							newParent = FindTreeNodeByNode(parent, currentPathElement, addableKinds, variety == AddNodeVariety.Selected);
							// If the new node has no tree node yet, a placeholder TreeNode with
							// empty text carries it, so the walk can continue through its Tag.
							if (newParent == null && newNodeWithParent != null)
								newParent = new TreeNode(string.Empty) { Tag = newNodeWithParent };
						}
						else
						{
							// An unknown element inside a selected path is still added to the
							// parent's data with the merged kinds. A placeholder tree node carries
							// it, and an error message is queued that is attached to the final
							// node of the path.
							if (variety == AddNodeVariety.Selected)
							{
								if (currentPathKinds == BrowseNodeKinds.None)
									currentPathKinds = BrowseNodeWithParent.RetrieveKinds(_browseable,
										BrowseNodeWithParent.GetNode(parent), currentPathElement);
								kinds |= currentPathKinds;
								BrowseNodeWithParent newNodeWithParent = BrowseNodeWithParent.AddNodePath(parent.Tag as BrowseNodeWithParent, new object[] { currentPathElement }, kinds, false, false);
								string message = ShowMessage(null, BrowseNodesTextId.ErrSelectedNodeContainsUnknownNode,
									BrowseNodeWithParent.ConvertToDisplayString(_browsePresentation, _nodePresentation, currentPath),
									BrowseNodeWithParent.GetNodeDisplayName(_browsePresentation, _nodePresentation, currentPathElement, BrowseNodesFormViews.None));
								newParent = new TreeNode(string.Empty) { Tag = newNodeWithParent };
								if (errorMessages == null)
									errorMessages = new List<string>();
								errorMessages.Add(message);
							}
						}
					}
				}
				// Any remaining miss without a more specific error becomes error 1.
				if (newParent == null && isError == 0)
				{   // Failed to add - nowhere we can go
					isError = 1;
				}
			}
			if (isError == 0)
			{
				// More elements follow, so the found node must be a branch before the walk can
				// descend into it.
				if (currentPath != null && index + 1 < currentPath.Count)
				{
					BrowseNodeWithParent nodeWithParent = newParent == null ? null : newParent.Tag as BrowseNodeWithParent;
					if (nodeWithParent == null || (nodeWithParent.Kinds & BrowseNodeKinds.Branch) == BrowseNodeKinds.None)
					{
						isError = 1;
					}
					else
					{
						// The next step gets index + 1, the found node as its parent, and the same
						// error-message list, so messages gathered along the way reach the end.
						SetPathWaitForCallBackParameters prmCB = new SetPathWaitForCallBackParameters(prms.Function, _isActiveGuid, prms.LineGuid,
							currentPath, prms.TerminalNodePlace, index + 1, newParent, encapsulatedParams, errorMessages);
						// The walk continues at once when the node is expanded, has no tree
						// children, or the function is AddNodePath. In these cases nothing is
						// gained by waiting for an expand.
						if (newParent.IsExpanded || newParent.Nodes.Count == 0 || prms.Function == BrowseNodesCallBackFunction.AddNodePath)
						{
							Call(prmCB);
						}
						else
						{
							// With at least two more elements after this one, the node is expanded
							// and the next step waits for its branch children. Example: a
							// 4-element path at index 1 gives 3 < 4, so it expands; at index 2, 4
							// < 4 is false, and the next step's own IsUpdated check loads children
							// if needed.
							if (index + 2 < currentPath.Count)
							{
								nodeWithParent.SetCallBack(BrowseNodeKinds.Branch, Call, prmCB);
								newParent.Expand();
							}
							else
							{
								Call(prmCB);
							}
						}
					}
				}
				else
				{
					//  End - any errors with "currentpath" are imposible
					kinds = BrowseNodeWithParent.GetKinds(newParent);
					// Example: _minimumLevel 2 with a one-element path ends at index 0, and 0 + 1
					// < 2 shows the too-short message. The walk still goes on to select the node.
					if (index + 1 < _minimumLevel)	// Little confusing: _minimumLevel is in UI levels, 'index' is zero-based.
					{
						BrowseNodesTextId messageId = BrowseNodesTextId.ErrCurrentPathIsShorterThanMinimumLevelTextFormat;
						// For AddNodePath, the message depends on whether the path was typed,
						// selected, or came from a filter.
						if (prms.Function == BrowseNodesCallBackFunction.AddNodePath)
						{
							switch (variety)
							{
								case AddNodeVariety.ManuallyAdded:
									messageId = BrowseNodesTextId.ErrNodePathIsShorterThanMinimumLevelTextFormat;
									break;
								case AddNodeVariety.Selected:
									messageId = BrowseNodesTextId.ErrSelectedNodePathIsShorterThanMinimumLevelTextFormat;
									break;
								case AddNodeVariety.NodeWithBranchFilter:
								case AddNodeVariety.NodeWithLeafFilter:
									messageId = BrowseNodesTextId.ErrNodePathForFilterIsShorterThanMinimumLevelTextFormat;
									break;
								default:
									break;
							}
						}
						// A null path is shown as the text "NULL" in the message.
						ShowMessage(null, messageId, currentPath == null ? "NULL" : BrowseNodeWithParent.ConvertToDisplayString(_browsePresentation,
                            _nodePresentation, currentPath), _minimumLevel);
					}
					// Attaches the queued messages to the final node before it is selected or
					// focused.
					SetPathWaitForCallBackAddErroMessagesToNode(errorMessages, newParent);
					switch (prms.Function)
					{
						case BrowseNodesCallBackFunction.SetPathWaitForPath:
						case BrowseNodesCallBackFunction.SetPathWaitForPathUsePlace:

							//    if  terminal node and neccesare set list view
							if (prms.Function == BrowseNodesCallBackFunction.SetPathWaitForPathUsePlace && ((newParent != null && newParent.TreeView == null) || (index > 0 && prms.TerminalNodePlace == BrowseTerminalNodePlace.PreferList && ((kinds & _showListNodeKinds) != BrowseNodeKinds.None))))
							{
								// list node is not visible

								if (prms.Function == BrowseNodesCallBackFunction.SetPathWaitForPathUsePlace && prms.TerminalNodePlace == BrowseTerminalNodePlace.PreferTree)
								{
									// The node ends up in the list although the tree was
									// preferred, so PreferList is recorded in
									// _resetTerminalNodePlace.
									_resetTerminalNodePlace = BrowseTerminalNodePlace.PreferList;
								}

								// Selects the parent and, once its children of these kinds have
								// loaded, runs FocusNode with the terminal node and the nested
								// callback.
								FocusNodeCallFunctionParameters prmFocusNode = new FocusNodeCallFunctionParameters(parent, newParent == null ? null : newParent.Tag as BrowseNodeWithParent, encapsulatedParams, _isActiveGuid, prms.LineGuid);
								SelectNodeAndAfterLoadChildrenCallCallBack(parent, kinds, prmFocusNode, false);
							}
							else
							{
								// it is the list node, attempt to place
								if (prms.Function == BrowseNodesCallBackFunction.SetPathWaitForPathUsePlace && prms.TerminalNodePlace == BrowseTerminalNodePlace.PreferList)
								{
									// The node stays in the tree although the list was preferred,
									// so PreferTree is recorded in _resetTerminalNodePlace.
									_resetTerminalNodePlace = BrowseTerminalNodePlace.PreferTree;
								}
								// Selects the node directly in the tree and continues the chain
								// with the nested parameters.
								SelectNode(newParent);
								Call(encapsulatedParams);
							}
							break;
						case BrowseNodesCallBackFunction.SetPathWaitForLeavesView:
						case BrowseNodesCallBackFunction.SetPathWaitForLeavesViewUsePlace:
							// This call sets isError to 0, so no error handling follows it.
							SetPathWaitForCallBackWaitForLeavesView(newParent, kinds, prms, out isError);
							break;
						case BrowseNodesCallBackFunction.AddNodePath:
							Call(encapsulatedParams);
							break;
					}
				}
			}
			// Error?
			if (isError != 0)
				SetPathWaitForCallBackEAfterError(isError, variety, prms, currentPathElement);
		}
	}

	/// <summary>
	/// Turns each queued string into a BrowseErrorMessage at the SemanticsDataError level, with
	/// this control as sender, and hands them to the node. The list is cleared even when the Tag is
	/// not a BrowseNodeWithParent, in which case the messages are dropped.
	/// </summary>
	private void SetPathWaitForCallBackAddErroMessagesToNode([CanBeNull] ICollection<string> errorMessages, [CanBeNull] TreeNode newParent)
	{
		if (errorMessages != null && newParent != null)
		{
			BrowseNodeWithParent nodeWithParent = newParent.Tag as BrowseNodeWithParent;
			BrowseErrorCollection erors = new BrowseErrorCollection();
			if (nodeWithParent != null)
			{
				foreach (string message in errorMessages)
				{
					erors.Add(new BrowseErrorMessage() { Parent = nodeWithParent, Kind = BrowseErrorKind.Other, Level = BrowseErrorLevel.SemanticsDataError, Message = message, Sender = this });
				}
				nodeWithParent.AddErrorMessageForOthers(erors);
			}
			errorMessages.Clear();
		}
	}

	/// <summary>
	/// Validates prms, then reports no error through isError. The node and kinds arguments do not
	/// affect the result.
	/// </summary>
	private void SetPathWaitForCallBackWaitForLeavesView([CanBeNull] TreeNode newParent, BrowseNodeKinds kinds, [NotNull] SetPathWaitForCallBackParameters prms, out int isError)
	{
		ContractUtils.RequiresNotNull(prms, nameof(prms));
		isError = 0;
	}

	/// <summary>
	/// Validates prms only; the other arguments do not affect the result.
	/// </summary>
	private void SetPathWaitForCallBackEAfterError(int isError, AddNodeVariety variety, [NotNull] SetPathWaitForCallBackParameters prms, [CanBeNull] object currentPathElement)
	{
		ContractUtils.RequiresNotNull(prms, nameof(prms));
	}

	/// <summary>
	/// Validates tv only; selectedNode is not used.
	/// </summary>
	private void SelectNode([NotNull] TreeView tv, [CanBeNull] TreeNode selectedNode)
	{
		ContractUtils.RequiresNotNull(tv, nameof(tv));
	}

	/// <summary>
	/// Returns true when the selection did not fully take effect: either the tree refused the node,
	/// or the after-select handling did not record it in _selectedTreeNode. Callers treat true as
	/// "call the callback directly".
	/// </summary>
	private bool SelectNode([CanBeNull] TreeNode parent)
	{
		nodesTreeView.SelectedNode = parent;
		bool retVal = nodesTreeView.SelectedNode != parent || _selectedTreeNode != parent;
		// Clearing an already empty selection runs the internal after-select handler directly, and
		// the result is its negated return value.
		if (nodesTreeView.SelectedNode == null && parent == null)
		{
			retVal = !nodesTreeView_AfterSelectInternal(null, false);
		}
		return retVal;
	}

	/// <summary>
	/// Registers callBack on the parent's node, or on _cacheRoot for a null parent, then selects
	/// the parent so its children load and the callback fires. If the selection did not go through,
	/// the registration is removed and the callback is invoked here. The return value says whether
	/// the tree and _selectedTreeNode both ended on parent.
	/// </summary>
	private bool SelectNodeAndAfterLoadChildrenCallCallBack([CanBeNull] TreeNode parent, BrowseNodeKinds kinds, [CanBeNull] BrowseNodesCallBackParameters callBack, bool callOnlyAfterSuccess, bool selectForNullNode = false)
	{
		bool retVal = true;
		// When parent is already the recorded selection, no callback is registered. retVal stays
		// true, so the callback is invoked directly below.
		if (_selectedTreeNode != parent)
		{
			BrowseNodeWithParent parentNodeWithParent = parent == null ? _cacheRoot : parent.Tag as BrowseNodeWithParent;
			Guid id = Guid.Empty;
			if (parentNodeWithParent != null)
			{
				id = parentNodeWithParent.SetCallBack(kinds, Call, callBack);
			}
			// selectForNullNode allows selecting even when the node has no BrowseNodeWithParent.
			// The single | evaluates both operands.
			if (parentNodeWithParent != null | selectForNullNode)
			{
				// If the tree already shows parent as selected, assigning it again is not used;
				// the internal after-select handler is run directly instead.
				if (nodesTreeView.SelectedNode == parent)
				{
					retVal = !nodesTreeView_AfterSelectInternal(parent, false);
				}
				else
				{
					retVal = SelectNode(parent);
				}
			}
			if (retVal && parentNodeWithParent != null)
			{
				parentNodeWithParent.ResetCallBack(id);
			}
		}
		else
		{
			nodesTreeView.SelectedNode = parent;
		}
		bool retVal2 = nodesTreeView.SelectedNode == parent && _selectedTreeNode == parent;
		if (retVal)
		{
			// callOnlyAfterSuccess blocks the direct call unless the selection actually landed on
			// parent.
			if (retVal2 || !callOnlyAfterSuccess)
			{
				Call(callBack);
			}
		}
		return retVal2;
	}

	/// <summary>
	/// Visits a subtree one node at a time through a queue. Each step appends the current node's
	/// child tree nodes to the end of nodeToDo, removes the first queued node, registers this
	/// callback on it with the same list, and loads its children. The result is breadth-first order
	/// until the queue is empty.
	/// </summary>
	private void AddSubtreeCallBack([CanBeNull] BrowseNodesCallBackParameters parameters)
	{
		AddSubtreeCallBackParameters prms = parameters as AddSubtreeCallBackParameters;
		if (prms != null)
		{
			object status = prms.StatusLink1;
			TreeNode parentNode = prms.ParentNode;
			List<TreeNode> nodeToDo = prms.NodeToDo;
			Collection<BrowseNodeWithParent> onlyThisNodes = prms.OnlyThisNodes;

			// Records whether another load was started. If none was, this step is the last one and
			// the status may be ended.
			bool b = false;
			if (nodeToDo != null)
			{
				if (parentNode != null)
				{
					// Load 
					nodeToDo.AddRange(parentNode.Nodes.Cast<TreeNode>()
						.Select(node => new { node, nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(node) })
						.Where(a => a.nodeWithParent != null)
						.Where(a => onlyThisNodes == null || onlyThisNodes.Contains(a.nodeWithParent))
						.Select(a => a.node));
					// Without a restriction, every viewable and selectable child of the current
					// node is marked selected and shown in the selected-nodes list.
					if (onlyThisNodes == null)
					{
						// Select
						BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(parentNode);
						if (nodeWithParent != null)
						{
							Collection<BrowseNodeWithParent> newlySelectedItems = new Collection<BrowseNodeWithParent>();
							foreach (BrowseNodeWithParent child in nodeWithParent.Nodes)
							{
								if (child != null && child.CanViewed)
								{
									if (BrowseNodeWithParent.GetSelectable(_browseable, child, _allowedSelectedKinds, _selectableFilter))
									{
										child.IsSelected = true;
										newlySelectedItems.Add(child);
									}
								}
							}
							UpdateItems(selectedNodesListView, null, newlySelectedItems, BrowseNodesFormViews.Selected, _allowedSelectedKinds, false, false, true, _options.ShowNodePathInToolTip, _options.MaxErrorMessageCountInToolTipInSelectedNodesList);
							UpdateOkButton();
						}
					}
				}
				if (nodeToDo.Any())
				{
					TreeNode nextParent = nodeToDo[0];
					nodeToDo.RemoveAt(0);
					BrowseNodeWithParent nextParentWithParent = BrowseNodeWithParent.GetNodeWithParent(nextParent);
					if (nextParentWithParent != null)
					{
						nextParentWithParent.SetCallBack(BrowseNodeKinds.All, Call, new
							AddSubtreeCallBackParameters(status, nextParent, nodeToDo, null, _isActiveGuid, prms.LineGuid));
						BrowseChildrenFrom(nextParent, BrowseNodeKinds.Branch | _allowedSelectedKinds, false, false, BrowseNodeKinds.None, false, false);
						b = true;
					}
				}
			}
			if (!b)
			{
				if (status != null)
				{
					// The adding-subtree status ends only when there was a status object and the
					// queue is empty.
					if (nodeToDo == null || !nodeToDo.Any())
					{
						SetStatus(BrowseNodesControlStatus.AddingSubtree, false, status);
					}
				}
			}
		}
	}

	/// <summary>
	/// Validates parameters only.
	/// </summary>
	private void FocusNodeCallBack([NotNull] BrowseNodesCallBackParameters parameters)
	{
		ContractUtils.RequiresNotNull(parameters, nameof(parameters));
	}

	/// <summary>
	/// Records on the add-new button's Tag whether the list or the tree was the sender. Other
	/// senders, or setSender false, leave the Tag unchanged.
	/// </summary>
	private void UpdateAddNewButton([CanBeNull] object sender, bool setSender)
	{
		if (setSender)
		{
			if (sender == nodesListView || sender == nodesTreeView)
			{
				addNewNodeToolStripButton.Tag = sender;
			}
		}
	}

	/// <summary>
	/// Validates the combo box only; the other arguments do not affect anything.
	/// </summary>
	private void UpdateAddNewControl([CanBeNull] TreeNode treeNode, [NotNull] ToolStripComboBox toolStripComboBox, [CanBeNull] ToolStripItem toolStripButton,
		[CanBeNull] ToolStripMenuItem contextMenuItem)
	{
		ContractUtils.RequiresNotNull(toolStripComboBox, nameof(toolStripComboBox));
	}

	/// <summary>
	/// Validates the combo box and returns 0 for any description text.
	/// </summary>
	private static int FindIndexByDescriptionText([NotNull] ToolStripComboBox toolStripComboBox, [CanBeNull] string descriptionText)
	{
		ContractUtils.RequiresNotNull(toolStripComboBox, nameof(toolStripComboBox));

		int retVal = 0;
		return retVal;
	}

	/// <summary>
	/// Disables delete, add-new, tools, add and add-subtree controls, including their shortcut menu
	/// items, so the node tree cannot change while an edit is in progress.
	/// </summary>
	private void SetButtonsInEditMode()
	{
		deleteNodeToolStripMenuItem.Enabled = false;
		deleteNodeButtonShortcutToolStripMenuItem.Enabled = false;
		deleteNodeToolStripButton.Enabled = false;
		addNewNodeTypeStripComboBox.Enabled = false;
		addNewNodeTypeToolStripComboBox.Enabled = false;
		addNewNodeToolStripButton.Enabled = false;
		addNewNodeToolStripMenuItem.Enabled = false;
		addNewNodeButtonShortcutToolStripMenuItem.Enabled = false;
		toolsToolStripDropDownButton.Enabled = false;
		addButton.Enabled = false;
		add2Button.Enabled = false;
		addSubtreeButton.Enabled = false;
		addSubtree2Button.Enabled = false;
	}

	private void UpdateLabel([CanBeNull] Label label, [CanBeNull] BrowseNodeWithParent nodeWithParent, bool forceUpdate)
	{
		// Wraps the single label in an array for UpdateLabels. A null label is passed through
		// inside the array.
		UpdateLabels(new[] { label }, nodeWithParent, forceUpdate);
	}

	/// <summary>
	/// Validates treeNode and returns false whatever onlyWhetherContain is.
	/// </summary>
	private static bool ClearDummyNode([NotNull] TreeNode treeNode, bool onlyWhetherContain = false)
	{
		ContractUtils.RequiresNotNull(treeNode, nameof(treeNode));

		bool retVal = false;
		return retVal;
	}

	private void UpdateHasChildren([CanBeNull] TreeNode treeNode)
	{
		if (treeNode != null)
		{
			// Branch kinds are always added to the shown tree kinds, so a node counts as browsable
			// if it can have branch children or any kind shown in the tree.
			bool noNodeToShow = CannotBeBrowsed(treeNode, _showTreeNodeKinds | BrowseNodeKinds.Branch);
			if (noNodeToShow)
			{
				ClearDummyNode(treeNode);
			}
		}
	}

	private void UpdateNodeIdentification([CanBeNull] BrowseNodeWithParent nodeWithParent)
	{
		// Runs only in NodeIdentification mode, and does nothing when the same node is passed
		// again.
		if (_mode != BrowseNodesFormMode.NodeIdentification)
			return;

		if (_nodeWithParentIdentification == nodeWithParent)
			return;

		_nodeWithParentIdentification = nodeWithParent;

		// A null node is stored but leaves the text box and label unchanged.
		if (nodeWithParent == null)
			return;

		object identificationNode = BrowseNodeWithParent.GetNode(_nodeWithParentIdentification);
		// If the wrapped node is null, the stored reference is cleared, so a later call with the
		// same wrapper is not skipped by the check above.
		if (identificationNode == null)
			_nodeWithParentIdentification = null;

		// A missing NodeIdentification shows a message but does not stop the method; the text box
		// is then set to null.
		if (NodeIdentification == null)
			ShowMessage(null, BrowseNodesTextId.ArgumentNullExceptionTextFormat, "NodeIdentification");

		string nodeId = null;
		// An id is computed only for a node that passes _selectableFilter. Any other node clears
		// the text box through the null nodeId.
		if (identificationNode != null && NodeIdentification != null && _selectableFilter.Invoke(identificationNode))
			nodeId = NodeIdentification.GetNodeId(identificationNode);

		nodeIdentificationTextBox.Text = nodeId;

		UpdateLabel(nodeIdentificationLabel, nodeWithParent, false);
	}
}
}
