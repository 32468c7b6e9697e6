/*
 * Collects browsed branch and leaf nodes and their exceptions on background threads, and hands
 * them to ProcessUpdate in batches while browsing runs, then once as a complete set.
 * ProcessBrowsing starts one thread per non-null input, and each thread adds entries under
 * _updateLock to a full collection and a part collection. After every 100 added nodes, and on a
 * one-second timer, PerformPartUpdate lets a single PartUpdate thread swap out the part
 * collections and report them. Each stage polls _isActive and stops quietly once it returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary />
    internal class BrowseNodesUpdater
    {
        /// <summary>
        /// Called once per exception, under _updateLock, with a one-element array, the error kind,
        /// the full error collection of that kind and the guid given to the constructor.
        /// </summary>
        [CanBeNull]
        public Action<IEnumerable<Exception>, BrowseErrorKind, BrowseErrorCollection, Guid> ProcessExceptions;

        /// <summary>
        /// Arguments are the branch dictionary, branch errors, leaf dictionary, leaf errors, then
        /// the branch and leaf phases. A dictionary argument is null while its Used flag is false.
        /// PartUpdate calls this outside the lock; the final calls in ProcessBrowsing are made
        /// inside it.
        /// </summary>
        [CanBeNull]
        public Action<Dictionary<object, BrowseNodeToUpdate>, BrowseErrorCollection, Dictionary<object, BrowseNodeToUpdate>, BrowseErrorCollection, BrowseNodeUpdatePhases, BrowseNodeUpdatePhases> ProcessUpdate;

        [NotNull]
        private readonly IBrowseable _browseable;

        [CanBeNull]
        private readonly object _varNode;

        private readonly Guid _isActiveGuid;

        /// <summary>
        /// Polled before and during every stage. Once it returns false, threads stop adding nodes
        /// and no further callbacks are made.
        /// </summary>
        [NotNull]
        private readonly Func<bool> _isActive;

        [NotNull]
        private readonly string _parentThreadName;

        [NotNull]
        private readonly object _updateLock = new object();

        /// <summary>
        /// Set by PartUpdate after delivering a part. It decides whether the final calls use Part
        /// and Complete or CompleteWithoutParts.
        /// </summary>
        private bool _anyBranchPartProcessed;

        private bool _anyLeafPartProcessed;

        /// <summary>
        /// Set when a part update is asked for while one is already running. The running PartUpdate
        /// then loops once more instead of a second thread starting.
        /// </summary>
        private bool _requestToUpdate;

        /// <summary>
        /// True from the moment PerformPartUpdate claims it until PartUpdate ends its last pass. It
        /// keeps at most one PartUpdate thread running, and ProcessBrowsing waits on it.
        /// </summary>
        private bool _processingUpdate;

        /// <summary>
        /// Accumulates every branch for the final complete update. The part dictionary holds only
        /// branches added since the last part update; it is replaced rather than cleared, so an
        /// instance already handed to ProcessUpdate gets no further writes.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        private readonly Dictionary<object, BrowseNodeToUpdate> _branchesToUpdate = new Dictionary<object, BrowseNodeToUpdate>();

        /// <summary>
        /// Set by adding a branch or by ActivateBranchesToUpdate. While false, branch dictionaries
        /// reach callbacks as null; once set, an empty browse yields an empty dictionary instead.
        /// </summary>
        private bool _branchesToUpdateUsed;

        [NotNull]
        [ItemNotNull]
        private Dictionary<object, BrowseNodeToUpdate> _branchesToUpdatePart = new Dictionary<object, BrowseNodeToUpdate>();

        [NotNull]
        [ItemNotNull]
        private readonly Dictionary<object, BrowseNodeToUpdate> _leavesToUpdate = new Dictionary<object, BrowseNodeToUpdate>();

        private bool _leavesToUpdateUsed;

        [NotNull]
        [ItemNotNull]
        private Dictionary<object, BrowseNodeToUpdate> _leavesToUpdatePart = new Dictionary<object, BrowseNodeToUpdate>();

        [NotNull]
        [ItemNotNull]
        private readonly BrowseErrorCollection _errorBranchMessages = new BrowseErrorCollection();

        [NotNull]
        [ItemNotNull]
        private BrowseErrorCollection _errorBranchMessagesPart = new BrowseErrorCollection();

        [NotNull]
        [ItemNotNull]
        private readonly BrowseErrorCollection _errorLeafMessages = new BrowseErrorCollection();

        [NotNull]
        [ItemNotNull]
        private BrowseErrorCollection _errorLeafMessagesPart = new BrowseErrorCollection();

        /// <summary>
        /// Counts nodes of both kinds added since the last part update; PartUpdate resets it to
        /// zero.
        /// </summary>
        private int _partNodeCounter;

        /// <summary>
        /// The batch size that triggers a part update. The value -1 disables count-based triggering
        /// until ProcessBrowsing sets it to 100.
        /// </summary>
        private int _partNodeNumberToUpdate = -1;

        /// <summary />
        public BrowseNodesUpdater(
            [NotNull] IBrowseable browseable,
            [NotNull] string parentThreadName,
            [CanBeNull] object varNode,
            Guid isActiveGuid,
            [NotNull] Func<bool> isActive)
        {
            _browseable = browseable;
            _parentThreadName = parentThreadName;
            _varNode = varNode;
            _isActiveGuid = isActiveGuid;
            _isActive = isActive;
        }

        /// <summary />
        public void AddBranchToUpdate([NotNull] object node, [NotNull] BrowseNodeToUpdate nodeToUpdate)
        {
            lock (_updateLock)
            {
                _branchesToUpdateUsed = true;
                // Add throws for a node already present. Inside ProcessBranchBrowsing, that
                // exception ends the loop through its catch, so the rest of that sequence is not
                // added.
                _branchesToUpdate.Add(node, nodeToUpdate);
                _branchesToUpdatePart.Add(node, nodeToUpdate);
                _partNodeCounter++;
                // Example: with a batch size of 100, the hundredth add calls PerformPartUpdate.
                // The counter drops only when PartUpdate runs, so adds made before then call it
                // again and only set _requestToUpdate. PerformPartUpdate re-enters this lock,
                // which Monitor allows on the owning thread.
                if ((_partNodeNumberToUpdate > 0) && (_partNodeCounter >= _partNodeNumberToUpdate))
                {
                    PerformPartUpdate();
                }
            }
        }

        /// <summary />
        public void AddLeafToUpdate([NotNull] object node, [NotNull] BrowseNodeToUpdate nodeToUpdate)
        {
            lock (_updateLock)
            {
                _leavesToUpdateUsed = true;
                _leavesToUpdate.Add(node, nodeToUpdate);
                _leavesToUpdatePart.Add(node, nodeToUpdate);
                _partNodeCounter++;
                if ((_partNodeNumberToUpdate > 0) && (_partNodeCounter >= _partNodeNumberToUpdate))
                {
                    PerformPartUpdate();
                }
            }
        }

        /// <summary />
        public void ActivateBranchesToUpdate()
        {
            // Lets branch updates carry an empty dictionary instead of null even when no branch
            // arrives.
            lock (_updateLock)
            {
                _branchesToUpdateUsed = true;
            }
        }

        /// <summary />
        public void ActivateLeavesToUpdate()
        {
            lock (_updateLock)
            {
                _leavesToUpdateUsed = true;
            }
        }

        /// <summary />
        [CanBeNull]
        public Func<object, BrowseNodeKindBool> NodeHasChildren_TS;

        /// <summary />
        public void ProcessBrowsing(
            [CanBeNull] IEnumerable<object> browsedBranches,
            [CanBeNull] IEnumerable<Exception> branchExceptions,
            [CanBeNull] IEnumerable<object> browsedLeaves,
            [CanBeNull] IEnumerable<Exception> leafExceptions)
        {
            // Returns before any thread starts, so an inactive updater makes no callback at all.
            if (!_isActive())
            {
                return;
            }


            const int timerMilliseconds = 1000;

            const int partNodeMaxCount = 100;

            // A null input starts no thread. The threads that do start run concurrently and are
            // joined below.
            var branchThread = browsedBranches == null ? null : CreateSafeBackgroundThread(ProcessBranchBrowsing, _parentThreadName + ".ProcessBranchBrowsing");
            var leafThread = browsedLeaves == null ? null : CreateSafeBackgroundThread(ProcessLeafBrowsing, _parentThreadName + ".ProcessLeafBrowsing");
            var branchExceptionThread = branchExceptions == null ? null : CreateSafeBackgroundThread(ProcessBranchExceptions, _parentThreadName + ".ProcessBranchExceptions");
            var leafExceptionThread = leafExceptions == null ? null : CreateSafeBackgroundThread(ProcessLeafExceptions, _parentThreadName + ".ProcessLeafExceptions");

            // Set before the threads start, so count-based part updates apply from the first node.
            _partNodeNumberToUpdate = partNodeMaxCount;

            branchThread?.Start(browsedBranches);
            branchExceptionThread?.Start(branchExceptions);
            leafThread?.Start(browsedLeaves);
            leafExceptionThread?.Start(leafExceptions);

            if (!_isActive())
            {
                return;
            }

            // With no synchronizing object, the timer raises Elapsed on pool threads and calls
            // PerformPartUpdate every second while this thread blocks on the joins. Disposing the
            // timer afterwards stops further periodic calls.
            using (var timer = new System.Timers.Timer())
            {
                if (timerMilliseconds > 0)
                {
                    timer.Interval = timerMilliseconds;
                    timer.Elapsed += delegate { PerformPartUpdate(); };
                    timer.Start();
                }
                branchThread?.Join();
                branchExceptionThread?.Join();
                leafThread?.Join();
                leafExceptionThread?.Join();
            }

            if (!_isActive())
            {
                return;
            }

            // Trying to ensure that the last update is processed after any remaining partial updates launched from the timer.
            if (ProcessUpdate == null) return;

            // Reads the flag under the lock on each pass. The loop ends once PartUpdate has
            // cleared _processingUpdate after its last pass.
            bool processingUpdate;
            do
            {
                lock (_updateLock)
                {
                    processingUpdate = _processingUpdate;
                }
            } while (processingUpdate);

            lock (_updateLock)
            {
                // Folds branch errors not yet taken by PartUpdate into the complete branch
                // collection.
                _errorBranchMessages.AddRange(_errorBranchMessagesPart);
                _errorLeafMessages.AddRange(_errorBranchMessagesPart);

                // When at least one part was delivered, what remains in the part collections goes
                // out first as a last Part update, even if it is empty, and only then the complete
                // set.
                if (_anyBranchPartProcessed || _anyLeafPartProcessed)
                {
                    ProcessUpdate(
                        _branchesToUpdateUsed ? _branchesToUpdatePart : null,
                        _errorBranchMessagesPart,
                        _leavesToUpdateUsed ? _leavesToUpdatePart : null,
                        _errorLeafMessagesPart,
                        _anyBranchPartProcessed ? BrowseNodeUpdatePhases.Part : BrowseNodeUpdatePhases.None,
                        _anyLeafPartProcessed ? BrowseNodeUpdatePhases.Part : BrowseNodeUpdatePhases.None
                    );
                }

                // Always sent, with the full dictionaries and error collections. A kind gets
                // CompleteWithoutParts when no pass delivered it. Example: 50 branches that finish
                // before the first timer tick produce a single complete call.
                ProcessUpdate(
                    _branchesToUpdateUsed ? _branchesToUpdate : null,
                    _errorBranchMessages,
                    _leavesToUpdateUsed ? _leavesToUpdate : null,
                    _errorLeafMessages,
                    _anyBranchPartProcessed ? BrowseNodeUpdatePhases.Complete : BrowseNodeUpdatePhases.CompleteWithoutParts,
                    _anyLeafPartProcessed ? BrowseNodeUpdatePhases.Complete : BrowseNodeUpdatePhases.CompleteWithoutParts
                );
            }
        }

        private void PerformPartUpdate()
        {
            // Returns without claiming the flag once inactive, so no new pass starts after
            // cancellation.
            if (!_isActive())
            {
                return;
            }

            lock (_updateLock)
            {
                // A pass is already running, so leave a request for it to pick up instead of
                // starting another thread.
                if (_processingUpdate)
                {
                    _requestToUpdate = true;
                    return;
                }
                _processingUpdate = true;
            }

            // When this is called from an add, that caller still holds _updateLock, so the new
            // thread waits until the add returns.
            CreateSafeBackgroundThread(PartUpdate, _parentThreadName + ".PartUpdate").Start();
        }

        private void PartUpdate([CanBeNull] object _)
        {
            bool result;
            do
            {
                // This return is outside the try, so _processingUpdate is left true.
                // ProcessBrowsing checks _isActive before it waits on that flag.
                if (!_isActive())
                {
                    return;
                }

                Dictionary<object, BrowseNodeToUpdate> branchesToUpdatePart = null;
                Dictionary<object, BrowseNodeToUpdate> leavesToUpdatePart = null;
                BrowseErrorCollection errorBranchMessages;
                BrowseErrorCollection errorLeafMessages;
                // Stays false when nothing arrived since the last pass, so an idle timer tick
                // makes no callback.
                bool furtherWorkNeeded = false;

                try
                {
                    lock (_updateLock)
                    {
                        // Retrieve updates.
                        if (_branchesToUpdateUsed)
                        {
                            // Swapped for a fresh dictionary under the lock, so nodes added while
                            // the callback runs go into the next batch.
                            branchesToUpdatePart = _branchesToUpdatePart;
                            _branchesToUpdatePart = new Dictionary<object, BrowseNodeToUpdate>();
                            if (branchesToUpdatePart.Count != 0)
                            {
                                furtherWorkNeeded = true;
                            }
                        }
                        if (_leavesToUpdateUsed)
                        {
                            leavesToUpdatePart = _leavesToUpdatePart;
                            _leavesToUpdatePart = new Dictionary<object, BrowseNodeToUpdate>();
                            if (leavesToUpdatePart.Count != 0)
                            {
                                furtherWorkNeeded = true;
                            }
                        }

                        // Retrieve exceptions.
                        errorBranchMessages = _errorBranchMessagesPart;
                        _errorBranchMessagesPart = new BrowseErrorCollection();
                        // Part errors are also merged into the full collection here, so the
                        // complete update includes them.
                        _errorBranchMessages.AddRange(errorBranchMessages);
                        if (errorBranchMessages.Any())
                        {
                            furtherWorkNeeded = true;
                        }

                        errorLeafMessages = _errorLeafMessagesPart;
                        _errorLeafMessagesPart = new BrowseErrorCollection();
                        _errorLeafMessages.AddRange(errorLeafMessages);
                        if (errorLeafMessages.Any())
                        {
                            furtherWorkNeeded = true;
                        }

                        // Restarts the count toward the next batch of 100 nodes.
                        _partNodeCounter = 0;
                    }

                    // Process the changes.
                    if (furtherWorkNeeded)
                    {
                        ProcessUpdate?.Invoke(
                            branchesToUpdatePart,
                            errorBranchMessages,
                            leavesToUpdatePart,
                            errorLeafMessages,
                            (branchesToUpdatePart == null) ? BrowseNodeUpdatePhases.None : BrowseNodeUpdatePhases.Part,
                            (leavesToUpdatePart == null) ? BrowseNodeUpdatePhases.None : BrowseNodeUpdatePhases.Part
                        );

                        // Recorded only after the callback returns. A kind counts as delivered
                        // whenever its dictionary was passed, including an empty one passed along
                        // with errors.
                        if (branchesToUpdatePart != null)
                        {
                            _anyBranchPartProcessed = true;
                        }
                        if (leavesToUpdatePart != null)
                        {
                            _anyLeafPartProcessed = true;
                        }
                    }
                }
                finally
                {
                    lock (_updateLock)
                    {
                        // Consumes a pending request. If one arrived during the pass, the loop
                        // runs again with the flag still held; otherwise the flag is released so
                        // the next PerformPartUpdate can start a thread. This also runs when the
                        // callback throws.
                        result = _requestToUpdate;
                        _requestToUpdate = false;
                        if (!result)
                        {
                            _processingUpdate = false;
                        }
                    }
                }
            } while (result);
        }

        [NotNull]
        private static Thread CreateSafeBackgroundThread([NotNull] Action<object> start, [NotNull] string name)
        {
            // The delegate is wrapped by ThreadUtilities.CreateProtected. IsBackground keeps these
            // threads from holding the process open on exit, and each name joins the parent thread
            // name with the method name.
            var thread = ThreadUtilities.CreateProtected(obj =>
                {
                    start(obj);
                }
            );
            thread.IsBackground = true;
            thread.Name = name;
            return thread;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        private void ProcessBranchBrowsing([CanBeNull] object browsedBranchesParam)
        {
            if (!_isActive())
            {
                return;
            }

            try
            {
                // The argument arrives as object through Thread.Start. Any sequence of reference
                // types matches IEnumerable<object> by covariance; anything else is ignored.
                if (browsedBranchesParam is IEnumerable<object> browsedBranches)
                {
                    foreach (var node in browsedBranches)
                    {
                        // Null entries are skipped and do not count toward the batch size.
                        if (node == null)
                        {
                            continue;
                        }

                        if (!_isActive())
                        {
                            break;
                        }

                        // Each node is both the key and the record's node. Without
                        // NodeHasChildren_TS, the record gets a default BrowseNodeKindBool.
                        AddBranchToUpdate(
                            node,
                            new BrowseNodeToUpdate(
                                node,
                                BrowseNodeWithParent.RetrieveKinds(_browseable, _varNode, node, BrowseNodeKinds.Branch),
                                NodeHasChildren_TS == null ? new BrowseNodeKindBool() : NodeHasChildren_TS(node)
                            )
                        );
                    }
                }
            }
            catch (Exception)
            {
                // Any exception, including one from enumerating the sequence or from a duplicate
                // node, ends this thread silently. Nodes already added stay queued.
                return;
            }
        }

        /// <summary>
        /// Handles leaves the same way ProcessBranchBrowsing handles branches, passing Leaf as the
        /// kind argument and feeding AddLeafToUpdate.
        /// </summary>
        private void ProcessLeafBrowsing([CanBeNull] object browsedLeavesParam)
        {
            if (!_isActive())
            {
                return;
            }

            try
            {
                if (browsedLeavesParam is IEnumerable<object> browsedLeaves)
                {
                    foreach (var node in browsedLeaves)
                    {
                        if (node == null)
                        {
                            continue;
                        }

                        if (!_isActive())
                        {
                            break;
                        }

                        AddLeafToUpdate(
                            node,
                            new BrowseNodeToUpdate(
                                node,
                                BrowseNodeWithParent.RetrieveKinds(_browseable, _varNode, node, BrowseNodeKinds.Leaf),
                                NodeHasChildren_TS == null ? new BrowseNodeKindBool() : NodeHasChildren_TS(node)
                            )
                        );
                    }
                }
            }
            catch (Exception)
            {
                return;
            }
        }

        /// <summary>
        /// Reports branch exceptions one at a time as the sequence yields them, while the node
        /// threads keep running.
        /// </summary>
        private void ProcessBranchExceptions([CanBeNull] object branchExceptionsParam)
        {
            if (!_isActive())
            {
                return;
            }

            try
            {
                if (branchExceptionsParam is IEnumerable<Exception> branchExceptions)
                {
                    foreach (var exception in branchExceptions)
                    {
                        if (!_isActive())
                        {
                            break;
                        }

                        if (ProcessExceptions != null)
                        {
                            // Holding _updateLock keeps the callback's writes to the error
                            // collection from overlapping PartUpdate's merges into it.
                            lock (_updateLock)
                            {
                                ProcessExceptions(new[] {exception}, BrowseErrorKind.Branch, _errorBranchMessages, _isActiveGuid);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                return;
            }
        }

        /// <summary>
        /// Handles leaf exceptions the same way, with BrowseErrorKind.Leaf and the leaf error
        /// collection.
        /// </summary>
        private void ProcessLeafExceptions([CanBeNull] object leafExceptionsParam)
        {
            if (!_isActive())
            {
                return;
            }

            try
            {
                if (leafExceptionsParam is IEnumerable<Exception> leafExceptions)
                {
                    foreach (var exception in leafExceptions)
                    {
                        if (!_isActive())
                        {
                            break;
                        }

                        if (ProcessExceptions != null)
                        {
                            lock (_updateLock)
                            {
                                ProcessExceptions(new[] {exception}, BrowseErrorKind.Leaf, _errorLeafMessages, _isActiveGuid);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                return;
            }
        }
    }
}
