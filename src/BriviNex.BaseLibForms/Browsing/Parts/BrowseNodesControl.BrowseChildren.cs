/*
 * Fetches the child branches and leaves of a browsed node on a job thread, turns the exceptions
 * from that fetch into browse error messages, and hands the results to UpdateChildren on the
 * control's thread through BeginInvoke. BrowseChildrenJob0 either does the whole fetch in one
 * pass, or, when _useDynamicBrowseable is set, passes the same parameter object to
 * BrowseChildrenJob2026, which feeds a BrowseNodesUpdater that may report results in phases. Both
 * jobs check _isActive and compare the job's IsActiveGuid with _isActiveGuid again and again, so
 * that work from an earlier activation stops adding results. The rest of the file applies the
 * current browse and node presentations to the form icon, label texts and tool strip items,
 * keeping the first replaced text of each label in _originalFormLabelTexts as a fallback.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Forms.Browsing.Parts {
#pragma warning disable CA1031      // Do not catch general exception types

    /// <summary>
    ///   A control for browsing and selecting a node.
    /// </summary>

    partial class BrowseNodesControl {

        /// <summary>
        /// Job entry point, taking its arguments as an untyped object. Anything other than a
        /// BrowseChildrenJob0Parameters, or a parameter object without an UpdateGuid, ends the job
        /// silently with no error and no update.
        /// </summary>
        private void BrowseChildrenJob0([CanBeNull] object parameters) {
            // The dynamic path receives the same untyped parameters and does its own checks, so
            // none of the checks below run for it.
            if (_useDynamicBrowseable) {
                BrowseChildrenJob2026(parameters);
                return;
            }

            // Get our parameters
            BrowseChildrenJob0Parameters prms = parameters as BrowseChildrenJob0Parameters;
            // A failed "as" cast yields null, so a wrong parameter type lands here too.
            if (prms == null) {
                return;
            }
            // Check for update
            if (prms.UpdateGuid is null) {
                return;
            }

            // Initialize locals
            // ReSharper disable once SuspiciousTypeConversion.Global
            BrowseNodeWithParent? nodeWithParent = prms.NodeWithParent;
            // With no node and parent there is nothing to attach results or errors to, so the job
            // ends without posting an update.
            if (nodeWithParent != null) {
                // These two collections are filled by BrowseChildrenJob0ErrorMessages_TS during
                // browsing and then passed on to UpdateChildren, so the same collection instances
                // are both reported through AddError_TS and handed to the control.
                BrowseErrorCollection errorBranchesMessage = new BrowseErrorCollection();
                BrowseErrorCollection errorLeavesMessage = new BrowseErrorCollection();
                // Dictionaries to be filled by the original browsing.
                Dictionary<object, BrowseNodeToUpdate>? branchesToUpdate = null;
                // A dictionary left null means that kind was not browsed in this pass; for
                // example, the current path case fills only branchesToUpdate and passes a null
                // leavesToUpdate to UpdateChildren.
                Dictionary<object, BrowseNodeToUpdate>? leavesToUpdate = null;
                // The kinds of nodes, for which the filter was not empty and therefore should be removed
                // from the "old list" once the new list is ready.
                BrowseNodeKinds kindsToRemove = BrowseNodeKinds.None;
                // Exceptions thrown by the browseable source or by building the dictionaries are
                // reported by the catch below and then rethrown.
                try {

                    // Locals
                    IEnumerable<object>? newBranches = null;
                    IEnumerable<Exception>? branchExceptions = null;
                    IEnumerable<object>? newLeaves = null;
                    IEnumerable<Exception>? leafExceptions = null;
                    // Do not use try/catch here, otherwise BrowseChildrenJob generates another error message
                    // (Exceptions will be caught by BrowseChildrenJob.)

                    if (prms.VarIsNotBranch) {
                        // Not a branch
                        branchesToUpdate = new Dictionary<object, BrowseNodeToUpdate>();
                        leavesToUpdate = new Dictionary<object, BrowseNodeToUpdate>();
                        // A node that is not a branch has no children, so empty dictionaries are
                        // paired with All: every old branch and leaf is marked for removal and
                        // nothing replaces them.
                        kindsToRemove = BrowseNodeKinds.All;
                    }
                    else if (prms.VarFromNewCurrentPath) {
                        // From an updated current path
                        if (_newCurrentPath.Count() <= prms.VarNodeLevel) {
                            // Actual path is shorter than expected
                            if (_isActive && prms.IsActiveGuid.Equals(_isActiveGuid)) {
                                // The path error goes into errorLeavesMessage. The job then
                                // returns before the BeginInvoke below, so no UpdateChildren call
                                // is queued for this pass.
                                BrowseChildrenJob0ErrorMessages_TS(nodeWithParent,
                                    new[] {
                                        new InvalidOperationException(GetMessage(BrowseNodesTextId.ErrCurrentPathIsShorterThanMinimumLevelTextFormat,
                                            BrowseNodeWithParent.ConvertToDisplayString(_browseNodesTexts, _nodePresentation, _newCurrentPath, true, null),
                                            _minimumLevel)).SetErrorId("BriviNex.{54496326}"),
                                    },
                                    BrowseErrorKind.Other,
                                    errorLeavesMessage,
                                    prms.IsActiveGuid
                                );
                            }
                            // Returns whether or not the error was reported; a job from a stale
                            // activation just ends here.
                            return;
                        }
                        // Only the single next node on the current path is reported as a branch;
                        // leaves are not browsed in this case.
                        if (prms.VarBrowseBranches) {
                            // ElementAt takes a zero-based index, so the check above needs Count
                            // greater than VarNodeLevel; for example, a path of 3 nodes at level 2
                            // takes the third node.
                            object? nextBranch = _newCurrentPath.ElementAt(prms.VarNodeLevel);
                            // A null path entry cannot be a dictionary key, so it is reported and
                            // the job ends without an update.
                            if (nextBranch == null) {
                                // Bad current path item
                                if (_isActive && prms.IsActiveGuid.Equals(_isActiveGuid)) {
                                    BrowseChildrenJob0ErrorMessages_TS(nodeWithParent,
                                        new[] {
                                            new InvalidOperationException(GetMessage(BrowseNodesTextId.ErrCurrentPathContainsNullNodeTextFormat)).SetErrorId("BriviNex.{37CAA62C}"),
                                        },
                                        BrowseErrorKind.Other,
                                        errorLeavesMessage,
                                        prms.IsActiveGuid
                                    );
                                }
                                return;
                            }
                            // Only the branch just above the minimum level has its children
                            // checked. For example, with _minimumLevel 3, the node at level 2 gets
                            // NodeHasChildren_TS, while levels 0 and 1 pass null and are not
                            // asked.
                            if (prms.VarNodeLevel == _minimumLevel - 1) {
                                // We are just before the minimum level, ask if there are children for the next level
                                branchesToUpdate = new Dictionary<object, BrowseNodeToUpdate>{
                                    { nextBranch,
                                      new BrowseNodeToUpdate(nextBranch, BrowseNodeKinds.Branch, NodeHasChildren_TS(nextBranch)) },
                                };
                            }
                            else {
                                // We have a current path branch, but not minimum yet
                                branchesToUpdate = new Dictionary<object, BrowseNodeToUpdate>{
                                    { nextBranch,
                                      new BrowseNodeToUpdate(nextBranch, BrowseNodeKinds.Branch, null) },
                                };
                            }
                        }
                    }
                    else {
                        // Supposedly a new, branch or an updated tree node
                        object? node = prms.VarNode;
                        // A null node or a pass that browses no kind leaves both dictionaries null
                        // and kindsToRemove at None, yet an update is still posted below.
                        if (node != null && prms.VarBrowseAny) {
                            // Each browse call is skipped when the job's activation is no longer
                            // current, since the source may be slow and its results would be
                            // dropped anyway.
                            if (prms.VarCallBrowseBranches && _isActive && prms.IsActiveGuid.Equals(_isActiveGuid)) {
                                // BrowseBranches returns the found nodes and the exceptions
                                // separately, so one failed branch does not discard the others.
                                _browseable.BrowseBranches(node, prms.VarBranchesFilter,
                                    out newBranches, out branchExceptions); // Get the branches
                                // The activation is checked again after the call returns, because
                                // it may have changed while the source was working.
                                if (_isActive && prms.IsActiveGuid.Equals(_isActiveGuid)) {
                                    // The dictionary is keyed by the node object itself; a node
                                    // that shows up twice makes Add throw, which the catch below
                                    // reports and rethrows.
                                    branchesToUpdate = new Dictionary<object, BrowseNodeToUpdate>();
                                    foreach (object newBranch in newBranches) {
                                        // Null nodes are skipped, and the check inside the loop
                                        // stops collecting as soon as the activation changes, so a
                                        // long list is not fully processed for a stale job.
                                        if (newBranch != null && _isActive && prms.IsActiveGuid.Equals(_isActiveGuid)) {
                                            // RetrieveKinds gets the node's kinds from the
                                            // browseable source, using Branch as the default kind,
                                            // and NodeHasChildren_TS is asked so the tree can show
                                            // whether the branch can expand.
                                            branchesToUpdate.Add(newBranch, new BrowseNodeToUpdate(newBranch,
                                                BrowseNodeWithParent.RetrieveKinds(_browseable, prms.VarNode, newBranch, BrowseNodeKinds.Branch),
                                                NodeHasChildren_TS(newBranch)));
                                        }
                                    }
                                    // Branch exceptions are reported even when the list is
                                    // complete, and AddError_TS is called even when there were
                                    // none.
                                    if (_isActive && prms.IsActiveGuid.Equals(_isActiveGuid)) {
                                        BrowseChildrenJob0ErrorMessages_TS(
                                            nodeWithParent, branchExceptions, BrowseErrorKind.Branch, errorBranchesMessage, prms.IsActiveGuid);
                                    }
                                    // Old branches are removed only when a filter was applied;
                                    // without a filter, Branch stays out of kindsToRemove.
                                    if (prms.VarBranchesFilterApplied) {
                                        kindsToRemove |= BrowseNodeKinds.Branch;
                                    }
                                }
                            }
                            // Leaves are browsed independently of branches, so one pass may fill
                            // either dictionary, both or neither.
                            if (prms.VarCallBrowseLeaves && _isActive && prms.IsActiveGuid.Equals(_isActiveGuid)) {
                                _browseable.BrowseLeaves(node, prms.VarLeavesFilter,
                                    out newLeaves, out leafExceptions); // Get the leaves
                                if (_isActive && prms.IsActiveGuid.Equals(_isActiveGuid)) {
                                    // The same rules as for branches apply, including the
                                    // exception on a duplicate key.
                                    leavesToUpdate = new Dictionary<object, BrowseNodeToUpdate>();
                                    foreach (object newLeaf in newLeaves) {
                                        if (newLeaf != null && _isActive && prms.IsActiveGuid.Equals(_isActiveGuid)) {
                                            // Leaves get Leaf as the default kind for
                                            // RetrieveKinds.
                                            leavesToUpdate.Add(newLeaf, new BrowseNodeToUpdate(newLeaf,
                                                BrowseNodeWithParent.RetrieveKinds(_browseable, prms.VarNode, newLeaf, BrowseNodeKinds.Leaf),
                                                // We do not ask for NodeHasChildrenKind.HasChildren for a leaf.
                                                null));
                                        }
                                    }
                                    // Leaf errors go to their own collection, so branch and leaf
                                    // errors reach UpdateChildren separately.
                                    if (_isActive && prms.IsActiveGuid.Equals(_isActiveGuid)) {
                                        BrowseChildrenJob0ErrorMessages_TS(nodeWithParent, leafExceptions, BrowseErrorKind.Leaf, errorLeavesMessage, prms.IsActiveGuid);
                                    }
                                    // As for branches, old leaves are removed only when a leaf
                                    // filter was applied.
                                    if (prms.VarLeavesFilterApplied) {
                                        kindsToRemove |= BrowseNodeKinds.Leaf;
                                    }
                                }
                            }
                            // Do not need to actually do anything with the kind, because it would be done again in BrowseChildrenJob0ErrorMessages()
                        }
                    }
                }
                catch (Exception exc) {
                    // The failure is reported into a fresh collection instead of the branch or
                    // leaf collections, and since the exception is rethrown, the UpdateChildren
                    // call below is never queued for this pass.
                    if (_isActive && prms.IsActiveGuid.Equals(_isActiveGuid)) {
                        BrowseChildrenJob0ErrorMessages_TS(nodeWithParent, [exc], BrowseErrorKind.Other, new BrowseErrorCollection(), prms.IsActiveGuid);
                    }
                    throw; // Rethrow the original exception (caught in BrowseChildrenJob and turned into a BrowseError)
                }

                // Send the information to the control
                if (_isActive && prms.IsActiveGuid.Equals(_isActiveGuid)) {
                    // BeginInvoke runs the delegate later on the thread that owns the control's
                    // handle, where tree and list changes must happen. Both phases are PartAndDone
                    // because this job delivers all its branches and leaves in one call. The
                    // activation guid travels along so UpdateChildren can check it again.
                    BeginInvoke(new MethodInvoker(() => {
                        // ReSharper disable once SuspiciousTypeConversion.Global
                        UpdateChildren(prms.TreeNode, nodeWithParent, prms.VarNode, branchesToUpdate, leavesToUpdate, prms.UpdateGuid,
                            [BrowseNodeUpdatePhases.PartAndDone, BrowseNodeUpdatePhases.PartAndDone],
                            prms.IsExpand, prms.ListViewTreeNodeChanged, prms.ForceRefreshView, errorBranchesMessage, errorLeavesMessage, kindsToRemove, prms.IsActiveGuid,
                            prms.Refresh2017, prms.UpdateTreeNodeInTreeView, prms.InformationTypesToUpdate);
                    }));
                }
            }
        }

        // The following code is related to the "2026" method of checking for children.
        // It is a clone of the original job, but rewritten to use events, so that the answer
        // can be arrived asynchronously.

        #region UPDATE FUNCTIONALITY - 2026

        private void BrowseChildrenJob2026([CanBeNull] object parameters) {

            // Get our parameters
            BrowseChildrenJob0Parameters prms = parameters as BrowseChildrenJob0Parameters;
            // Same entry checks as BrowseChildrenJob0: a wrong parameter type or a missing
            // UpdateGuid ends the job silently.
            if (prms == null) {
                return;
            }
            // Check for update
            if (prms.UpdateGuid is null) {
                return;
            }

            // Initialize locals
            // ReSharper disable once SuspiciousTypeConversion.Global
            BrowseNodeWithParent nodeWithParent = prms.NodeWithParent;
            // With no node and parent, neither the updater nor any browse call is created.
            if (nodeWithParent != null) {
                // The ProcessUpdate lambda below captures this variable rather than its current
                // value, so the kinds added further down are the ones it sees when it runs.
                BrowseNodeKinds kindsToRemove = BrowseNodeKinds.None;
                // The updater gets the activation test as a delegate, so it can recheck the
                // activation whenever it later acts instead of relying on a value captured now.
                BrowseNodesUpdater updater = new BrowseNodesUpdater(
                    _browseable, Thread.CurrentThread.Name ?? "null_name",
                    prms.VarNode, prms.IsActiveGuid,
                    () => _isActive && prms.IsActiveGuid.Equals(_isActiveGuid)) {
                    ProcessExceptions = (exceptions, kind, errorMessages, isActiveGuid) => {
                        // Null exception lists and null collections are replaced with empty ones,
                        // because BrowseChildrenJob0ErrorMessages_TS requires both to be non-null.
                        BrowseChildrenJob0ErrorMessages_TS(nodeWithParent, exceptions ?? [],
                            kind, errorMessages ?? new BrowseErrorCollection(), isActiveGuid);
                    },
                    NodeHasChildren_TS = NodeHasChildren_TS,
                    ProcessUpdate = (branchesToUpdate, errorBranchesMessage, leavesToUpdate, errorLeavesMessage,
                        updateBranchPhases, updateLeafPhases) => {
                        Guid loopGuid = Guid.NewGuid();
                        // Each result the updater reports is queued to the control only while the
                        // job's activation is still current; results reported later are dropped.
                        if (_isActive) {
                            if (prms.IsActiveGuid.Equals(_isActiveGuid)) {
                                // The phases come from the updater, so partial and final results
                                // can arrive in separate calls. kindsToRemove is passed only when
                                // the branch phases include Done and None otherwise, so old nodes
                                // are marked for removal only together with the final branch
                                // result. Null error collections become empty ones.
                                BeginInvoke(new MethodInvoker(() => {
                                    // ReSharper disable once SuspiciousTypeConversion.Global
                                    UpdateChildren(prms.TreeNode, nodeWithParent, prms.VarNode, branchesToUpdate,
                                        leavesToUpdate, prms.UpdateGuid,
                                        [updateBranchPhases, updateLeafPhases],
                                        prms.IsExpand, prms.ListViewTreeNodeChanged, prms.ForceRefreshView,
                                        errorBranchesMessage ?? new BrowseErrorCollection(),
                                        errorLeavesMessage ?? new BrowseErrorCollection(),
                                        (updateBranchPhases & BrowseNodeUpdatePhases.Done) == BrowseNodeUpdatePhases.Done
                                            ? kindsToRemove : BrowseNodeKinds.None, prms.IsActiveGuid,
                                        prms.Refresh2017, prms.UpdateTreeNodeInTreeView, prms.InformationTypesToUpdate);
                                }));
                            }
                        }
                    },
                };
                // As in BrowseChildrenJob0, failures are reported by the catch below and then
                // rethrown.
                try {

                    // Locals
                    IEnumerable<object>? newBranches = null;
                    IEnumerable<Exception>? branchExceptions = null;
                    IEnumerable<object>? newLeaves = null;
                    IEnumerable<Exception>? leafExceptions = null;
                    // Do not use try/catch here, otherwise BrowseChildrenJob generates another error message
                    // (Exceptions will be caught by BrowseChildrenJob.)

                    if (prms.VarIsNotBranch) {
                        // Not a branch
                        updater.ActivateBranchesToUpdate();
                        // Instead of filling dictionaries, the updater is told to report both
                        // kinds; with null browse results handed to ProcessBrowsing below,
                        // together with All, this marks every old child for removal.
                        updater.ActivateLeavesToUpdate();
                        // The value is read later by the ProcessUpdate lambda through the captured
                        // variable.
                        kindsToRemove = BrowseNodeKinds.All;
                    }
                    else if (prms.VarFromNewCurrentPath) {
                        // From an updated current path
                        if (_newCurrentPath.Count() <= prms.VarNodeLevel) {
                            // Actual path is shorter than expected
                            if (_isActive && prms.IsActiveGuid.Equals(_isActiveGuid)) {
                                // Unlike BrowseChildrenJob0, path errors go into a fresh
                                // collection, and the return below skips ProcessBrowsing, so the
                                // updater reports nothing for this pass.
                                BrowseChildrenJob0ErrorMessages_TS(nodeWithParent,
                                    new[] {
                                        new InvalidOperationException(GetMessage(BrowseNodesTextId.ErrCurrentPathIsShorterThanMinimumLevelTextFormat,
                                            BrowseNodeWithParent.ConvertToDisplayString(_browseNodesTexts, _nodePresentation, _newCurrentPath, true, null),
                                            _minimumLevel)).SetErrorId("BriviNex.{54496326}"),
                                    },
                                    BrowseErrorKind.Other,
                                    new BrowseErrorCollection(),
                                    prms.IsActiveGuid
                                );
                            }
                            return;
                        }
                        // The single next path node is added to the updater as the only branch; no
                        // leaves are browsed here.
                        if (prms.VarBrowseBranches) {
                            object? nextBranch = _newCurrentPath.ElementAt(prms.VarNodeLevel);
                            if (nextBranch == null) {
                                // Bad current path item
                                if (_isActive && prms.IsActiveGuid.Equals(_isActiveGuid)) {
                                    BrowseChildrenJob0ErrorMessages_TS(nodeWithParent,
                                        new[] {
                                            new InvalidOperationException(GetMessage(BrowseNodesTextId.ErrCurrentPathContainsNullNodeTextFormat)).SetErrorId("BriviNex.{37CAA62C}"),
                                        },
                                        BrowseErrorKind.Other,
                                        new BrowseErrorCollection(),
                                        prms.IsActiveGuid
                                    );
                                }
                                return;
                            }
                            // As in BrowseChildrenJob0, only the branch just above the minimum
                            // level has its children checked; for example, with _minimumLevel 2
                            // that is the node at level 1.
                            if (prms.VarNodeLevel == _minimumLevel - 1) {
                                // We are just before the minimum level, ask if there are children for the next level
                                updater.AddBranchToUpdate(nextBranch,
                                    new BrowseNodeToUpdate(nextBranch, BrowseNodeKinds.Branch, NodeHasChildren_TS(nextBranch)));
                            }
                            else {
                                // We have a current path branch, but not minimum yet
                                updater.AddBranchToUpdate(nextBranch,
                                    new BrowseNodeToUpdate(nextBranch, BrowseNodeKinds.Branch, null));
                            }
                        }
                    }
                    else {
                        // Supposedly a new, branch or an updated tree node
                        object? node = prms.VarNode;
                        // Unlike BrowseChildrenJob0, the raw node lists and exception lists are
                        // not turned into dictionaries here; they go unchanged to the updater's
                        // ProcessBrowsing after this block, which builds the entries and reports
                        // errors.
                        if (node != null && prms.VarBrowseAny) {
                            if (prms.VarCallBrowseBranches && _isActive && prms.IsActiveGuid.Equals(_isActiveGuid)) {
                                _browseable.BrowseBranches(node, prms.VarBranchesFilter,
                                    out newBranches, out branchExceptions); // Get the branches
                                // The filter kinds are added right after each call, without the
                                // recheck of the activation that BrowseChildrenJob0 makes.
                                if (prms.VarBranchesFilterApplied) {
                                    kindsToRemove |= BrowseNodeKinds.Branch;
                                }
                            }
                            // A skipped call leaves newLeaves and leafExceptions null when they
                            // reach ProcessBrowsing.
                            if (prms.VarCallBrowseLeaves && _isActive && prms.IsActiveGuid.Equals(_isActiveGuid)) {
                                _browseable.BrowseLeaves(node, prms.VarLeavesFilter,
                                    out newLeaves, out leafExceptions); // Get the leaves
                                if (prms.VarLeavesFilterApplied) {
                                    kindsToRemove |= BrowseNodeKinds.Leaf;
                                }
                            }
                            // Do not need to actually do anything with the kind, because it would be done again in BrowseChildrenJob0ErrorMessages()
                        }
                    }

                    // Process the result
                    updater.ProcessBrowsing(newBranches, branchExceptions,
                        newLeaves, leafExceptions);
                }
                catch (Exception exc) {
                    // As in BrowseChildrenJob0, a failure is reported into a fresh collection
                    // before being rethrown, so ProcessBrowsing is not reached.
                    if (_isActive && prms.IsActiveGuid.Equals(_isActiveGuid)) {
                        BrowseChildrenJob0ErrorMessages_TS(nodeWithParent, [exc], BrowseErrorKind.Other, new BrowseErrorCollection(), prms.IsActiveGuid);
                    }
                    throw; // Rethrow the original exception (caught in BrowseChildrenJob and turned into a BrowseError)
                }
            }

        }

        #endregion

        /// <summary>
        /// Adds one BrowsingException-level message for each exception to the caller's collection,
        /// so the collection passed in is changed, then reports the whole collection through
        /// AddError_TS.
        /// </summary>
        private void BrowseChildrenJob0ErrorMessages_TS(
            [CanBeNull] BrowseNodeWithParent? nodeWithParent, [NotNull] IEnumerable<Exception> exceptions, BrowseErrorKind kind,
            [NotNull, ItemNotNull] BrowseErrorCollection errorMessages,
            Guid isActiveGuid
        ) {
            // The activation check is inside the loop, so once the control is deactivated or the
            // guid changes, the remaining exceptions are not added. Null entries in the list are
            // skipped.
            foreach (Exception exc in exceptions) {
                if (_isActive && isActiveGuid.Equals(_isActiveGuid) && exc != null) {
                    // The message text comes from the current browse presentation, so a
                    // presentation change alters the texts of later errors only.
                    string excText = _browsePresentation.GetExceptionText(exc);
                    errorMessages.Add(new BrowseErrorMessage {
                        Exception = exc,
                        Kind = kind,
                        Level = BrowseErrorLevel.BrowsingException,
                        Message = excText,
                        Parent = nodeWithParent,
                        Sender = this,
                    });
                }
            }
            // Runs even when nothing was added, for example when the exceptions list is empty or
            // the job is stale, and then passes the collection as it stands.
            AddError_TS(nodeWithParent, errorMessages, false, isActiveGuid);
        }

        // The node presentation given (through NodePresentation), which _nodePresentation wraps together with the
        // presentation of command nodes; null until one is applied.
        [CanBeNull]
        private INodePresentation _wrappedNodePresentation;

        /// <summary>
        /// Applies the pending browse and node presentations, then refreshes everything that reads
        /// them: form icon, labels, tool strip items, options and tree indent. The presentations
        /// are swapped first because SetFormLabels reads _browsePresentation, and its command node
        /// text case needs the new wrapper in _nodePresentation.
        /// </summary>
        private void PresentationChanged() {
            // we need to make sure we handle the cases where old == new properly, if this method is to be called repeatedly...
            if (!ReferenceEquals(_browsePresentation, _newBrowsePresentation)) {
                // A null pending presentation falls back to the shared default instance, so
                // _browsePresentation is never set to null here.
                _browsePresentation = _newBrowsePresentation ?? DefaultBrowsePresentation.Instance;
            }
            if (!ReferenceEquals(_nodePresentation, _newNodePresentation)) {
                // The same fallback applies to node presentations; the default is then wrapped
                // like any other.
                INodePresentation nodePresentation = _newNodePresentation ?? DefaultNodePresentation.Instance;
                // Commands shown as nodes (tool strip items, see UpdateCommands) are presented by the command node
                // presentation, and all other nodes by the presentation given. The wrapping is made once for each
                // presentation given, so that setting the same one again keeps it.
                if (!ReferenceEquals(nodePresentation, _wrappedNodePresentation) ||
                    !(_nodePresentation is ConditionalNodePresentation)) {
                    // Remembering the unwrapped presentation lets a repeat call with the same one
                    // keep the existing wrapper, and with it any DisplayNameFormat already set on
                    // its command node presentation.
                    _wrappedNodePresentation = nodePresentation;
                    _nodePresentation = new ConditionalNodePresentation(BrowseNodeCommandNodePresentation.TypeCondition,
                        new BrowseNodeCommandNodePresentation(), nodePresentation);
                }
            }

            // The icon is changed only when this flag is set, the presentation supplies a title
            // icon and the control sits on a form; otherwise the form keeps its current icon.
            if (SetFormIconByBrowsePresentation) {
                BrowseIcon? browseIcon = _browsePresentation.GetIcon(BrowseNodesFormIcon.Title);
                if (browseIcon != null && ParentForm != null) {
                    ParentForm.Icon = browseIcon.ToIcon();
                }
            }

            // Form labels
            SetFormLabels();

            // Global menu items
            SetGlobalMenuItems();

            // Reevaluate current options (access to-be-updated presentation objects) 
            Options = Options;

            // Repair tree indent
            if (_isActive) {
                // Tree indent is repaired only for an active control with type descriptions, and
                // only when SetPresentation reports that the tree needs reinitializing.
                if (_typeDescriptions != null) {
                    _typeDescriptions.SetPresentation(_browsePresentation, _nodePresentation, 
                        out bool needsTreeReinitialization);
                    if (needsTreeReinitialization) {
                        RepairTreeIndent();
                    }
                }
            }
        } // PresentationChanged

        /// <summary>
        /// Replaces the tool strip items between the two separators with the items from the current
        /// browse presentation. The separators mark the area, so items outside it are left alone.
        /// </summary>
        private void SetGlobalMenuItems() {

            // Remove previous items
            int startPosition = toolStrip1.Items.IndexOf(globalMenuItemsStartPositionToolStripSeparator);
            int endPosition = toolStrip1.Items.IndexOf(globalMenuItemsEndPositionToolStripSeparator);
            // A missing separator or separators in the wrong order leave the tool strip unchanged,
            // without removing or adding anything.
            if (startPosition < 0 || endPosition <= startPosition) {
                return; // these can be -1 on initialization, but maybe also when something is wrong...
            }
            if (endPosition > startPosition + 1) {
                // Removing from the end backwards keeps the lower indices valid. For example, with
                // the separators at 2 and 5, indices 4 and 3 are removed and the end separator
                // moves to 3.
                for (int index = endPosition - 1; index > startPosition; index--) { 
                    toolStrip1.Items.RemoveAt(index);
                }
            }

            // Insert new items
            IEnumerable<ToolStripItem> toolMenuItems = _browsePresentation.GetToolMenuItems(this, BrowseNodesFormViews.ToolStrip);
            // Each new item is inserted directly after the previous one, starting right after the
            // start separator, so the presentation's order is kept. Null items are skipped and
            // take up no position.
            int position = startPosition;
            foreach (ToolStripItem toolMenuItem in toolMenuItems) {
                if (toolMenuItem != null) {
                    position++;
                    toolStrip1.Items.Insert(position, toolMenuItem);
                }
            }

        } // SetGlobalMenuItems

        /// <summary>
        /// Every value of the text id enum is applied in turn, so a new enum value without a case
        /// in SetFormLabel is just ignored by the default branch.
        /// </summary>
        private void SetFormLabels() {
            foreach (BrowseNodesTextId textId in Enum.GetValues(typeof(BrowseNodesTextId))) {
                SetFormLabel(textId);
            }
        } // SetFormLabels

        /// <summary>
        /// Sets one text from the current browse presentation. If the presentation returns null,
        /// the text first replaced for that id is put back; if there is none either, nothing
        /// changes.
        /// </summary>
        private void SetFormLabel(BrowseNodesTextId textId) {
            // The information text is handled by UpdateFormInformation, not by this switch, and is
            // never recorded as an original text.
            if (textId == BrowseNodesTextId.FormInformationText) {
                UpdateFormInformation();
                return;
            }

            string? newText = _browsePresentation.GetText(textId);
            // For example, if one presentation set the actions label and a later one returns null
            // for it, the label gets back the text it had before the first presentation.
            if (newText == null && _originalFormLabelTexts.TryGetValue(textId, out string? originalText)) {
                // fallback...
                newText = originalText;
            }
            if (newText != null) {
                string? oldText = null;
                // ReSharper disable once ConvertToConstant.Local
                bool foundControl = true;
                // Each case stores the previous value in oldText before setting the new one, so
                // the first replaced value can be kept as the fallback.
                switch (textId) {

                    case BrowseNodesTextId.Title:
                        // The form title is changed only when the flag allows it and there is a
                        // parent form; otherwise nothing is changed and no original text is
                        // recorded.
                        if (SetFormTitleByBrowsePresentation && ParentForm != null) {
                            oldText = ParentForm.Text;
                            ParentForm.Text = newText;
                        }
                        else foundControl = false;
                        break;

                    case BrowseNodesTextId.FormInformationLabel:
                        oldText = formInformationLabel.Text;
                        formInformationLabel.Text = newText;
                        break;

                    case BrowseNodesTextId.BranchFilterLabelFormat:
                        // For the format labels the format text is kept in the label's Tag instead
                        // of its Text, and UpdateLabel is called for that label once the Tag has
                        // changed.
                        oldText = branchesFilterLabel.Tag as string;
                        branchesFilterLabel.Tag = newText;
                        UpdateLabel(branchesFilterLabel, null, true);
                        break;

                    case BrowseNodesTextId.LeafFilterLabelFormat:
                        oldText = leavesFilterLabel.Tag as string;
                        leavesFilterLabel.Tag = newText;
                        UpdateLabel(leavesFilterLabel, null, true);
                        break;

                    case BrowseNodesTextId.NodesListViewLabelFormat:
                        oldText = listLabel.Tag as string;
                        listLabel.Tag = newText;
                        UpdateLabel(listLabel, null, true);
                        break;

                    case BrowseNodesTextId.NodesTreeLabelFormat:
                        oldText = treeLabel.Tag as string;
                        treeLabel.Tag = newText;
                        UpdateLabel(treeLabel, null, true);
                        break;

                    case BrowseNodesTextId.NodeIdentificationLabelFormat:
                        oldText = nodeIdentificationLabel.Tag as string;
                        nodeIdentificationLabel.Tag = newText;
                        UpdateLabel(nodeIdentificationLabel, null, true);
                        break;

                    case BrowseNodesTextId.CurrentNodeInformationLabelFormat:
                        oldText = nodeInformationLabel.Tag as string;
                        nodeInformationLabel.Tag = newText;
                        UpdateLabel(nodeInformationLabel, null, true);
                        break;

                    case BrowseNodesTextId.SelectedNodesListViewLabel:
                        oldText = selectedNodesLabel.Text;
                        selectedNodesLabel.Text = newText;
                        break;

                    case BrowseNodesTextId.ActionsLabel:
                        oldText = actionsLabel.Text;
                        actionsLabel.Text = newText;
                        break;

                    case BrowseNodesTextId.ExceptionsLabel:
                        oldText = browseErrorsControl1.LabelText;
                        browseErrorsControl1.LabelText = newText;
                        break;

                    case BrowseNodesTextId.TurnErrorsPaneOnOffToolStripMenuItemText:
                        oldText = turnErrorsPaneOnOffToolStripMenuItem.Text;
                        turnErrorsPaneOnOffToolStripMenuItem.Text = newText;
                        break;

                    case BrowseNodesTextId.TurnErrorsPaneOnOffToolStripMenuItemToolTipText:
                        oldText = turnErrorsPaneOnOffToolStripMenuItem.ToolTipText;
                        turnErrorsPaneOnOffToolStripMenuItem.ToolTipText = newText;
                        break;

                    case BrowseNodesTextId.TurnNodeInformationPaneOnOffToolStripMenuItemText:
                        oldText = turnNodeInformationPaneOnOffToolStripMenuItem.Text;
                        turnNodeInformationPaneOnOffToolStripMenuItem.Text = newText;
                        break;

                    case BrowseNodesTextId.TurnNodeInformationPaneOnOffToolStripMenuItemToolTipText:
                        oldText = turnNodeInformationPaneOnOffToolStripMenuItem.ToolTipText;
                        turnNodeInformationPaneOnOffToolStripMenuItem.ToolTipText = newText;
                        break;

                    case BrowseNodesTextId.TurnTreePaneOnOffToolStripMenuItemText:
                        oldText = turnTreePaneOnOffToolStripMenuItem.Text;
                        turnTreePaneOnOffToolStripMenuItem.Text = newText;
                        break;

                    case BrowseNodesTextId.TurnTreePaneOnOffToolStripMenuItemToolTipText:
                        oldText = turnTreePaneOnOffToolStripMenuItem.ToolTipText;
                        turnTreePaneOnOffToolStripMenuItem.ToolTipText = newText;
                        break;

                    case BrowseNodesTextId.TurnActionsPaneOnOffToolStripMenuItemText:
                        oldText = turnActionsPaneOnOffToolStripMenuItem.Text;
                        turnActionsPaneOnOffToolStripMenuItem.Text = newText;
                        break;

                    case BrowseNodesTextId.TurnActionsPaneOnOffToolStripMenuItemToolTipText:
                        oldText = turnActionsPaneOnOffToolStripMenuItem.ToolTipText;
                        turnActionsPaneOnOffToolStripMenuItem.ToolTipText = newText;
                        break;

                    case BrowseNodesTextId.TurnLegendPaneOnOffToolStripMenuItemText:
                        oldText = turnLegendPaneOnOffToolStripMenuItem.Text;
                        turnLegendPaneOnOffToolStripMenuItem.Text = newText;
                        break;

                    case BrowseNodesTextId.TurnLegendPaneOnOffToolStripMenuItemToolTipText:
                        oldText = turnLegendPaneOnOffToolStripMenuItem.ToolTipText;
                        turnLegendPaneOnOffToolStripMenuItem.ToolTipText = newText;
                        break;

                    case BrowseNodesTextId.ListItemNoItemTextFormat:
                        // Format fields like this one are only stored here; they take effect the
                        // next time code that reads them runs.
                        oldText = _listItemNoItemTextFormat;
                        _listItemNoItemTextFormat = newText;
                        break;

                    case BrowseNodesTextId.ListItemNoItemAfterFilterTextFormat:
                        oldText = _listItemNoItemAfterFilterTextFormat;
                        _listItemNoItemAfterFilterTextFormat = newText;
                        break;

                    case BrowseNodesTextId.ListItemWorkingTextFormat:
                        oldText = _listItemWorkingTextFormat;
                        _listItemWorkingTextFormat = newText;
                        break;

                    case BrowseNodesTextId.TreeNodeWorkingTextFormat:
                        oldText = _treeNodeWorkingTextFormat;
                        _treeNodeWorkingTextFormat = newText;
                        break;

                    case BrowseNodesTextId.NoErrorText:
                        oldText = browseErrorsControl1.NoErrorText;
                        browseErrorsControl1.NoErrorText = newText;
                        break;

                    case BrowseNodesTextId.CountOfSelectedNodesTextFormat:
                        oldText = _countOfSelectedNodesTextFormat;
                        _countOfSelectedNodesTextFormat = newText;
                        break;

                    case BrowseNodesTextId.CountOfSelectedNodeTextFormat:
                        oldText = _countOfSelectedNodeTextFormat;
                        _countOfSelectedNodeTextFormat = newText;
                        break;

                    case BrowseNodesTextId.AddNewNodeMenuItemTextFormat:
                        oldText = _addNewNodeMenuItemTextFormat;
                        _addNewNodeMenuItemTextFormat = newText;
                        break;

                    case BrowseNodesTextId.AddNewNodeNoAddableTypeText:
                        oldText = _addNewNodeNoAddableTypeText;
                        _addNewNodeNoAddableTypeText = newText;
                        break;

                    case BrowseNodesTextId.CountOfBranchesInListViewTextFormat:
                        oldText = _countOfBranchesInListViewTextFormat;
                        _countOfBranchesInListViewTextFormat = newText;
                        break;

                    case BrowseNodesTextId.CountOfLeavesInListViewTextFormat:
                        oldText = _countOfLeavesInListViewTextFormat;
                        _countOfLeavesInListViewTextFormat = newText;
                        break;

                    case BrowseNodesTextId.SelectedCountToolStripStatusLabelEnhancedTextFormat:
                        oldText = _selectedCountToolStripStatusLabelEnhancedTextFormat;
                        _selectedCountToolStripStatusLabelEnhancedTextFormat = newText;
                        break;

                    case BrowseNodesTextId.CommandNodeDisplayNameTextFormat:
                        // The display name format exists only on the command node presentation
                        // inside the wrapper made by PresentationChanged; if _nodePresentation is
                        // not that wrapper, the text is not applied and nothing is recorded.
                        BrowseNodeCommandNodePresentation? commandNodePresentation =
                            (_nodePresentation as ConditionalNodePresentation)?.TrueNodePresentation as BrowseNodeCommandNodePresentation;
                        if (commandNodePresentation != null) {
                            oldText = commandNodePresentation.DisplayNameFormat;
                            commandNodePresentation.DisplayNameFormat = newText;
                        }
                        else foundControl = false;
                        break;

                    case BrowseNodesTextId.DragAndDropTextFormatNodeSeparatorText:
                        oldText = _dragAndDropTextFormatNodeSeparatorText;
                        _dragAndDropTextFormatNodeSeparatorText = newText;
                        break;

                    case BrowseNodesTextId.NodeBrowseNameInPathTextFormat:
                        // Path texts are set through SetText on the shared texts object, which
                        // ConvertToDisplayString also receives when building path strings.
                        oldText = _browseNodesTexts.NodeBrowseNameInPathTextFormat;
                        _browseNodesTexts.SetText(BrowseNodesTextId.NodeBrowseNameInPathTextFormat, newText);
                        break;

                    case BrowseNodesTextId.NodeBrowseNameSeparatorInPathText:
                        oldText = _browseNodesTexts.NodeBrowseNameSeparatorInPathText;
                        _browseNodesTexts.SetText(BrowseNodesTextId.NodeBrowseNameSeparatorInPathText, newText);
                        break;

                    case BrowseNodesTextId.NullNodeDisplayNameInPathText:
                        oldText = _browseNodesTexts.NullNodeDisplayNameInPathText;
                        _browseNodesTexts.SetText(BrowseNodesTextId.NullNodeDisplayNameInPathText, newText);
                        break;

                    case BrowseNodesTextId.UnknownNodeDisplayNameTextFormat:
                        oldText = _browseNodesTexts.UnknownNodeDisplayNameTextFormat;
                        _browseNodesTexts.SetText(BrowseNodesTextId.UnknownNodeDisplayNameTextFormat, newText);
                        break;

                    case BrowseNodesTextId.MatchingNodesLabelText:
                        // Without a search engine the text has nowhere to go, so it is not applied
                        // and nothing is recorded.
                        if (_searchEngine != null) {
                            oldText = _searchEngine.MatchingNodesLabelText;
                            _searchEngine.MatchingNodesLabelText = newText;
                        }
                        else foundControl = false;
                        break;

                    // Ids without a target here are ignored and never recorded.
                    default:
                        foundControl = false;
                        break;
                } // switch

                if (foundControl) {
                    // Only the first replaced value is kept, so the fallback is always the text
                    // from before any presentation changed it. A null old value is still recorded,
                    // and then gives no fallback later.
                    if (!_originalFormLabelTexts.ContainsKey(textId)) {
                        _originalFormLabelTexts.Add(textId, oldText);
                    }
                }

            } // if (newText != null)

        } // SetFormLabel

        /// <summary>
        /// Starts a children job from the given tree node, or from null, with the list's node kinds
        /// and the current activation guid.
        /// </summary>
        private void BrowseLeavesFrom([CanBeNull] TreeNode? parentTreeNode, 
            bool parentTreeNodeChanged, bool resetExceptions = true
        ) {
            // When resetExceptions is true, ClearingLeaf is passed as the information type to
            // update; otherwise None is passed.
            BrowseChildrenJob(
                parentTreeNode, _showListNodeKinds, false, false, 
                // We are browsing both, so there is nothing to remove
                BrowseNodeKinds.None,
                parentTreeNodeChanged, _isActiveGuid, false,
                resetExceptions ? BrowseNodeInformationTypes.ClearingLeaf : BrowseNodeInformationTypes.None
            );
        } // BrowseLeavesFrom

    } // class BrowseNodesControl

} // namespace BriviNex.BaseLib.Forms.Browsing.Parts
