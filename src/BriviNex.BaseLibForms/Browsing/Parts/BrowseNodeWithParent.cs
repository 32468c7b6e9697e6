using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text;

using JetBrains.Annotations;
using System.Windows.Forms;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Forms.Browsing.Extensions;
using BriviNex.BaseLib.Testing;
using TreeNode = System.Windows.Forms.TreeNode;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Text.Extensions;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// One entry of the browse tree. It holds the browsed object (or a temporary type and name),
    /// its children in _nodes, command entries in _commands, and per-kind state. Every two-slot
    /// array here is indexed by KindIndex: slot 0 is branches, slot 1 is leaves. Equality is by
    /// instance, so the same object can appear under several branches as separate entries.
    /// </summary>
    internal class BrowseNodeWithParent
    {
        // ----------------------------------------------------------------------------------------
        // IMPORTANT: By default the Branches index goes with _updatePhase[0], and Leaves index
        // goes with _updatePhase[1]!
        // ----------------------------------------------------------------------------------------

        // ------------------------------------------------------------------------------------------
        // This class defines the node to be shown in the tree view:
        //     - .NET type and a node object itself
        //     - flags to customize how the node is shown and behaves
        // ------------------------------------------------------------------------------------------

        #region Inner Types

        // Filter index
        public enum KindIndex { Branches, Leaves }
        #endregion

        #region Public Properties

        /// <summary>
        /// Specifies whether recursive search should continue.
        /// </summary>
        /// <value>
        /// <c>true</c> if the search should look for and match the <see cref="Node"/> of this instance in contained
        /// child nodes; otherwise, <c>false</c>.
        /// </value>
        public bool CanBeSearched
        {
            get
            {
                // The order matters. IsLastBrowsed is tested before IsDeleted, so a node from the
                // last browse stays searchable even when flagged deleted. Commands never are.
                if (IsDead)
                    return false;

                if (IsHidden)
                    return false;

                if (IsCommand)
                    return false;

                if (IsLastBrowsed)
                    return true;

                if (IsDeleted)
                    return false;

                if (IsManuallyAdded)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Specifies whether node can be edited.
        /// </summary>
        /// <value>
        /// <c>true</c> if the node can be edited; otherwise, <c>false</c>.
        /// </value>
        public bool CanEdited { get; set; }

        /// <summary>
        /// Specifies whether node can be deleted.
        /// </summary>
        /// <value>
        /// <c>true</c> if the node can be deleted; otherwise, <c>false</c>.
        /// </value>
        public bool CanDeleted { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the node cannot be browsed.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// <para>Attempted to set the property to a <c>null</c> value.</para>
        /// </exception>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public BrowseNodeKindBool CannotBeBrowsed
        {
            get { return _cannotBeBrowsed; }
            set
            {
                // A command entry can never be browsed: whatever value is given, both kinds are
                // stored as true.
                var newValue = _isCommand ? new BrowseNodeKindBool(true, true) : value;

                // The follow-up cleanup runs only when the comparison reports a different value.
                if (_cannotBeBrowsed != newValue)
                {
                    _cannotBeBrowsed = newValue;
                    AfterCannotBeBrowsedChangedOrBranchChanged();
                }
            }
        }

        /// <summary>
        /// Specifies whether node can be viewed.
        /// </summary>
        /// <value>
        /// <c>true</c> if the node can be viewed; otherwise, <c>false</c>.
        /// </value>
        public bool CanViewed
        {
            get
            {
                // Same order as CanBeSearched, but commands are viewable.
                if (IsDead)
                    return false;

                if (IsHidden)
                    return false;

                if (IsLastBrowsed)
                    return true;

                if (IsDeleted)
                    return false;

                if (IsManuallyAdded)
                    return true;

                if (IsCommand)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// A node that was not added manually still qualifies when live manual descendants exist,
        /// so the recursive collection can reach them.
        /// </summary>
        public bool CanAddToManuallyAdded
        {
            get
            {
                // Cache condition
                if (IsDead)
                    return false;

                // Viewable condition
                if (IsHidden)
                    return false;

                // Cannot be command
                if (IsCommand)
                    return false;

                if (IsLastBrowsed)
                    return true;

                if (IsDeleted)
                    return false;

                if (IsManuallyAdded)
                    return true;

                if (HasManuallyAdded)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// A node qualifies through a filter on a direct child only, not on deeper descendants.
        /// </summary>
        public bool CanAddToFilters
        {
            get
            {
                // Cache condition
                if (IsDead)
                    return false;

                // Viewable condition
                if (IsHidden)
                    return false;

                if (IsCommand)
                    return false;

                if (IsLastBrowsed)
                    return true;

                if (IsDeleted)
                    return false;

                if (IsManuallyAdded)
                    return true;

                if (HasChildrenWithFilters)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Only hidden nodes are excluded; dead and deleted nodes that are selected still show in
        /// the selected list.
        /// </summary>
        public bool CanViewedInSelected
        {
            get
            {
                // Viewable condition
                if (IsHidden)
                    return false;

                if (IsSelected)
                    return true;

                return false;
            }
        }

        public bool CanFocusOrSelect
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Determines whether any child node, at any depth, is selected.
        /// </summary>
        public bool HasSelected
        {
            get
            {
                // This walks Nodes, so a non-branch reports no selection even if _nodes still
                // holds children. Dead and hidden children count here, unlike in HasManuallyAdded.
                foreach (var nodeWithParent in Nodes)
                {
                    // Direct condition check
                    if (nodeWithParent.IsSelected)
                        return true;

                    // Tree condition check
                    if (nodeWithParent.HasSelected)
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Determines whether any live child node, at any depth, was manually added.
        /// </summary>
        public bool HasManuallyAdded
        {
            get
            {
                foreach (var nodeWithParent in Nodes)
                {
                    // A dead, hidden or deleted child is skipped together with its whole subtree.
                    if (!nodeWithParent.IsDead && !nodeWithParent.IsHidden && !nodeWithParent.IsDeleted)
                    {
                        // Direct condition check
                        if (nodeWithParent.IsManuallyAdded)
                            return true;

                        // Tree condition check
                        if (nodeWithParent.HasManuallyAdded)
                            return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Determines whether any live direct child node has a filter.
        /// </summary>
        public bool HasChildrenWithFilters
        {
            get
            {
                foreach (var nodeWithParent in Nodes)
                {
                    if (!nodeWithParent.IsDead && !nodeWithParent.IsHidden && !nodeWithParent.IsDeleted)
                    {
                        // Direct condition check
                        if (nodeWithParent._filter[(int)KindIndex.Branches] != null)
                            return true;
                        if (nodeWithParent._filter[(int)KindIndex.Leaves] != null)
                            return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Gets or sets whether automatic expansion has been processed for the node.
        /// </summary>
        public bool? AutoExpandProcessed { get; set; } = false;

        /// <summary>
        /// Unique identifier of the instance
        /// </summary>
        public Guid Id { get; } = Guid.NewGuid();


        [NotNull, ItemNotNull]
        private readonly List<CallBack> _callBacks = new List<CallBack>();


        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BrowseNodeKindBool _cannotBeBrowsed = new BrowseNodeKindBool();


        /// <summary>
        /// True once a filter for that kind was taken from a predefined set, a default or
        /// SetFilter.
        /// </summary>
        [NotNull]
        private readonly bool[] _filterIsBrowsed = new bool[2];


        [NotNull, ItemNotNull]
        private readonly BrowseErrorCollection _errorMessages = new BrowseErrorCollection();

        [NotNull]
        private readonly string _errorMessageSeparator = Environment.NewLine;

        /// <summary>
        /// Set whenever the stored errors change outside the update path; EndUpdate reports it and
        /// clears it.
        /// </summary>
        private bool _errorMessageChanged;

        [NotNull]
        [ItemCanBeNull]
        private readonly object[] _filter = new object[2];

        /// <summary>
        /// Guid.Empty means no update of that kind is running.
        /// </summary>
        [NotNull]
        private readonly Guid[] _updateGuid = { Guid.Empty, Guid.Empty };

        /// <summary>
        /// None means not updated, Part means partly received, and Done means complete.
        /// </summary>
        [NotNull]
        private readonly BrowseNodeUpdatePhases[] _updatePhases = new BrowseNodeUpdatePhases[2];

        private BrowseNodesFormViews _allowedViews = BrowseNodesFormViews.AllViews;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private Guid[] _imageGuids;

        /// <summary>
        /// Gets or sets the image identifiers of the node.
        /// </summary>
        [CanBeNull]
        public Guid[] ImageGuids
        {
            get { return _imageGuids; }
            set { _imageGuids = value; }
        }

        /// <summary>
        /// Specifies whether the node was last obtained by Browseable calls.
        /// </summary>
        /// <value>
        /// <c>true</c> if when the node was last obtained by Browseable calls; otherwise, <c>false</c>.
        /// </value>
        public bool IsLastBrowsed { get; private set; } = false;

        /// <summary>
        /// Is Browse called.
        /// </summary>
        public bool IsBrowseWasCalled { get; set; } = false;

        /// <summary>
        /// Specifies whether the node has been obtained by Browseable calls, and not added manually.
        /// </summary>
        /// <value>
        /// <c>true</c> if the node wa loaded through the Browseable; otherwise, <c>false</c>.
        /// </value>
        public bool WasLoadedThroughBrowseable { get; private set; } = false;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isDeleted = false;

        /// <summary>
        /// Specifies whether the node has been marked as deleted.
        /// </summary>
        /// <value>
        /// <c>true</c> if the node has been marked as deleted; otherwise, <c>false</c>.
        /// </value>
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                // Any assignment, including false, fires and discards the registered deletion
                // callbacks.
                _isDeleted = value;
                // We always call it, in case there was a registration added by another thread afterwards
                NodeDeleted();
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isDead = false;

        /// <summary>
        /// Specifies whether the node is dead.
        /// </summary>
        /// <value>
        /// <c>true</c> if the node is dead; otherwise, <c>false</c>.
        /// </value>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        public bool IsDead
        {
            get { return _isDead; }
            set
            {
                // Same as IsDeleted: any assignment fires and discards the deletion callbacks.
                _isDead = value;
                // We always call it, in case there was a registration added by another thread afterwards
                NodeDeleted();
            }
        }

        /// <summary>
        /// Specifies whether the node browse returned an error.
        /// </summary>
        /// <value>
        /// <c>true</c> if the node browse returned an error; otherwise, <c>false</c>.
        /// </value>
        public bool IsError
        {
            // Only Error and Warning entries are ever stored, so this is true only when one of
            // those is present.
            get { return _errorMessages.Count > 0; }
        }

        /// <summary>
        /// Specifies whether the node is hidden and cannot be seen by the browsing mechanisms generally.
        /// </summary>
        /// <value>
        /// <c>true</c> if the node is hidden; otherwise, <c>false</c>.
        /// </value>
        public bool IsHidden { get; set; }

        /// <summary>
        /// Specifies whether the node was manually added, and not obtained by Browseable calls.
        /// </summary>
        /// <value>
        /// <c>true</c> if the node was manually added; otherwise, <c>false</c>.
        /// </value>
        public bool IsManuallyAdded { get; set; }

        /// <summary>
        /// Specifies whether the node is top level browse node.
        /// </summary>
        /// <value>
        /// <c>true</c> if the node is top level browse node; otherwise, <c>false</c>.
        /// </value>
        public bool IsCacheRoot { get; set; } = false;

        /// <summary>
        /// Specifies whether the node is selectable.
        /// </summary>
        /// <value>
        /// <see langword="null" /> if not evaluated yet; <c>true</c> if the node is selectable;
        /// otherwise, <c>false</c>.
        /// </value>
        public bool? IsSelectable { get; set; }

        /// <summary>
        /// Specifies whether node is checked by user in control.
        /// </summary>
        /// <value>
        /// <c>true</c> if node is checked by user in control; otherwise, <c>false</c>.
        /// </value>
        public bool IsSelected { get; set; }

        /// <summary>
        /// Specifies whether node is a temporary node.
        /// </summary>
        /// <value>
        /// <c>true</c> if node is a temporary node; otherwise, <c>false</c>.
        /// </value>
        public bool IsTemporary
        {
            get { return _temporaryType != null; }
        }

        /// <summary>
        /// Specifies whether display name is set to <see langword="null" />.
        /// </summary>
        /// <value>
        /// <c>true</c> if display name is set to <see langword="null" />; otherwise, <c>false</c>.
        /// </value>
        public bool IsNullTemporaryName
        {
            get { return _temporaryDisplayName == null; }
        }

        /// <summary>
        /// Specifies whether the contents of the node is currently being updated.
        /// </summary>
        /// <value>
        /// <c>true</c> if the node is currently being updated; otherwise, <c>false</c>.
        /// </value>
        public bool IsUpdating { get; set; } = false;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isCommand = false;

        /// <summary>
        /// Specifies whether the instance represents a node in the "commands" part of the
        /// browse tree.
        /// </summary>
        /// <value>
        /// <c>true</c> if the instance represents a node in the "commands" part of the
        /// browse tree; otherwise, <c>false</c>.
        /// </value>
        public bool IsCommand
        {
            get { return _isCommand; }
            set
            {
                // _isCommand is set first so the Kinds and CannotBeBrowsed setters below see it.
                // Any assignment, true or false, clears CanDeleted and CanEdited and sets
                // CannotBeBrowsed to both true.
                _isCommand = value;
                if (_isCommand)
                    Kinds = BrowseNodeKinds.None;

                CanDeleted = false;
                CanEdited = false;

                CannotBeBrowsed = new BrowseNodeKindBool(true, true);
            }
        }

        /// <summary>
        /// Specifies whether the commands are updated.
        /// </summary>
        /// <value>
        /// <c>true</c> if the commands are updated; otherwise, <c>false</c>.
        /// </value>
        public bool IsCommandsUpdated { get; set; } = false;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BrowseNodeKinds _kinds = BrowseNodeKinds.None;

        /// <summary>
        /// Specifies which kind of the node is.
        /// </summary>
        /// <value>
        /// A combination of BrowseNodeKinds constants combining branch and leaf.
        /// </value>
        public BrowseNodeKinds Kinds
        {
            get { return _kinds; }
            set
            {
                // Only a change of the Branch bit triggers cleanup. Going from Leaf to Leaf|Branch
                // does; going from Branch to Branch|Leaf does not.
                var newValue = _isCommand ? BrowseNodeKinds.None : value;
                var kindChanged = ((_kinds & BrowseNodeKinds.Branch) != (newValue & BrowseNodeKinds.Branch));
                _kinds = newValue;
                if (kindChanged)
                    AfterCannotBeBrowsedChangedOrBranchChanged();
            }
        }

        /// <summary>
        /// Gets the node level.
        /// </summary>
        /// <value>
        /// The node level.
        /// </value>
        public int Level
        {
            get
            {
                var current = Parent;
                var level = 0;
                // The root is level 0 and its children level 1. The int.MaxValue check bounds the
                // loop.
                while (current != null && level < int.MaxValue)
                {
                    current = current.Parent;
                    level++;
                }

                return level;
            }
        }

        /// <summary>
        /// The object of the node.
        /// </summary>
        [CanBeNull]
        public object Node { get; private set; } = null;

        /// <summary>
        /// Gets the original node.
        /// </summary>
        /// <value>
        /// The original node.
        /// </value>
        [CanBeNull]
        public object OriginalNode { get; private set; }

        /// <summary>
        /// The node path of the <see cref="Node"/> instance.
        /// </summary>
        [NotNull]
        public BrowseNodePath NodePath
        {
            get { return new BrowseNodePath(NodePathInternal); }
        }

        /// <summary>
        /// The child node collection.
        /// </summary>
        [NotNull, ItemNotNull]
        public Collection<BrowseNodeWithParent> Nodes
        {
            get
            {
                // A non-branch returns a fresh empty collection, so anything added to it is lost.
                // Children still held in _nodes stay hidden here. AddNode writes to _nodes
                // directly.
                if ((Kinds & BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch)
                    return _nodes;
                else
                    return new Collection<BrowseNodeWithParent>();
            }
        }

        [NotNull]
        [ItemNotNull]
        private readonly
            Collection<BrowseNodeWithParent> _nodes = new Collection<BrowseNodeWithParent>();

        /// <summary>
        /// The child command collection.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        public Collection<BrowseNodeWithParent> Commands
        {
            get { return _commands; }
        }

        [NotNull]
        [ItemNotNull]
        private readonly
            Collection<BrowseNodeWithParent> _commands = new Collection<BrowseNodeWithParent>();

        /// <summary>
        /// The parent. Can be <see langword="null" />.
        /// </summary>
        [CanBeNull]
        public BrowseNodeWithParent Parent { get; set; }

        /// <summary>
        /// Gets or sets the tree node style backup.
        /// </summary>
        /// <value>
        /// The tree node style backup.
        /// </value>
        [CanBeNull]
        public BrowseNodeStyle TreeNodeStyleBackup { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the node has any TreeView.TreeNode assigned.
        /// </summary>
        /// <value>
        /// <c>true</c> if the node has any TreeView.TreeNode assigned; otherwise, <c>false</c>.
        /// </value>
        public bool TreeNodeWorking { get; set; }

        /// <summary>
        /// Gets or sets the tree node text.
        /// </summary>
        /// <value>
        /// The tree node text.
        /// </value>
        [LocalizationRequired]
        [CanBeNull]
        public string TreeNodeText { get; set; }


        /// <summary>
        /// Gets or sets the "Edited" text displayed when the user edits the item.
        /// </summary>
        /// <value>
        /// The "Edited" text displayed when the user edits the item.
        /// </value>
        [LocalizationRequired]
        [CanBeNull]
        public string EditedText { get; set; }


        /// <summary>
        /// Gets or sets a value indicating whether the browse should be informed of expanding.
        /// </summary>
        /// <value>
        /// <c>true</c> if the browse should be informed of expanding; otherwise, <c>false</c>.
        /// </value>
        public bool TreeNodeDoNotBrowseBeforeExpand { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the associated TreeView.TreeNode node needs to be updated.
        /// </summary>
        /// <value>
        /// If <see langword="false"/>, the associated TreeView.TreeNode node is known to be updated.
        /// If <see langword="null"/> or <see langword="true"/>, the associated TreeView.TreeNode node is
        /// not known to be updated, and needs update.
        /// </value>
        public bool? IsTreeNodeUpdated { get; set; }
        #endregion

        #region Public Methods

        public void AddErrorMessageForOthers([NotNull, ItemNotNull]
            IReadOnlyList<BrowseErrorMessage> errorMessages)
        {
            // The change flag is raised only when at least one Error or Warning was stored.
            if (AddErrorWithSpecificLevels(errorMessages) > 0)
                _errorMessageChanged = true;
        }

        /// <summary>
        /// Adds a new object into <see cref="Nodes"/>.
        /// </summary>
        /// <param name="nodeWithParent">The <see cref="BrowseNodeWithParent"/> object to be added.</param>
        /// <returns>The <see cref="BrowseNodeWithParent"/> object added.</returns>
        [NotNull]
        public BrowseNodeWithParent AddNode([NotNull] BrowseNodeWithParent nodeWithParent)
        {
            nodeWithParent.Parent = this;
            _nodes.Add(nodeWithParent);
            return nodeWithParent;
        }

        /// <summary>
        /// Adds a new object into <see cref="Nodes"/>.
        /// </summary>
        /// <param name="kinds">The kinds of the node.</param>
        /// <param name="node">The node to be created into browse tree.</param>
        /// <param name="manuallyAdded">
        /// <c>true</c> if node is created manually; otherwise, <c>false</c>.
        /// </param>
        /// <param name="canEdited">Whether the node can be edited.</param>
        /// <param name="canDeleted">Whether the node can be deleted.</param>
        /// <returns>The node added.</returns>
        [NotNull]
        public BrowseNodeWithParent AddNode(BrowseNodeKinds kinds, [NotNull] object node,
            bool manuallyAdded = false, bool canEdited = false, bool canDeleted = false)
        {
            var newNode = new BrowseNodeWithParent
            {
                Kinds = kinds,
                Node = node,
                IsManuallyAdded = manuallyAdded,
                CanEdited = canEdited,
                CanDeleted = canDeleted
            };
            return AddNode(newNode);
        }


        /// <summary>
        /// Adds a new node into <see cref="Nodes"/> based on a type.
        /// </summary>
        /// <param name="kinds">The kinds of the node.</param>
        /// <param name="type">The node's type.</param>
        /// <param name="displayName">The node's displayName.</param>
        /// <param name="manuallyAdded">
        /// <c>true</c> if node is created manually; otherwise, <c>false</c>.
        /// </param>
        /// <param name="canEdited">Whether the node can be edited.</param>
        /// <param name="canDeleted">Whether the node can be deleted.</param>
        /// <returns>The node added.</returns>
        [NotNull]
        public BrowseNodeWithParent AddNode(BrowseNodeKinds kinds, [NotNull] Type type,
            [CanBeNull] string displayName = null, bool manuallyAdded = true,
            bool canEdited = true, bool canDeleted = true)
        {
            // The entry has no object yet; the type marks it temporary. The defaults here are
            // manual, editable and deletable, unlike the object overload.
            var newNode = new BrowseNodeWithParent
            {
                Kinds = kinds,
                _temporaryType = type,
                _temporaryDisplayName = displayName,
                IsManuallyAdded = manuallyAdded,
                CanEdited = canEdited,
                CanDeleted = canDeleted
            };
            return AddNode(newNode);
        }

        /// <summary>
        /// Adds a new node into <see cref="Nodes"/> based on a type.
        /// </summary>
        /// <param name="kinds">The kinds of the node.</param>
        /// <param name="type">The node's type.</param>
        /// <param name="displayName">The node's displayName.</param>
        /// <param name="originalNode">The original node of the temporary node.</param>
        /// <returns>The node added.</returns>
        [NotNull]
        public BrowseNodeWithParent AddNode(BrowseNodeKinds kinds, [NotNull] Type type,
            [NotNull] string displayName, [NotNull] object originalNode)
        {
            // OriginalNode is set after creation and is dropped once SetNode supplies an object.
            var node = AddNode(kinds, type, displayName, true, true, true);
            node.OriginalNode = originalNode;
            return node;
        }

        public void AddCommand([NotNull] ToolStripItem command, BrowseNodesFormViews allowedViews)
        {
            // A command lives in _commands, not _nodes, so path lookups and child counts never see
            // it. In the initializer, IsCommand forces Kinds to None and CannotBeBrowsed to both
            // true.
            _commands.Add(new BrowseNodeWithParent
            {
                Node = command,
                IsCommand = true,
                Parent = this,
                _allowedViews = allowedViews
            });
        }

        public bool AnyCanViewedByKinds(BrowseNodeKinds kinds, bool includeCommands,
            BrowseNodesFormView view)
        {
            // This walks _nodes, so children are counted even when Nodes hides them.
            foreach (var node in _nodes)
            {
                if (node.CanViewedByKinds(kinds, includeCommands, view))
                    return true;
            }

            if (includeCommands)
            {
                foreach (var node in _commands)
                {
                    if (node.CanViewedByKinds(kinds, true, view))
                        return true;
                }
            }

            return false;
        }

        public bool CanViewedByKinds(BrowseNodeKinds kinds, bool includeCommand,
            BrowseNodesFormView view)
        {
            // Generic condition
            var allowedViews = view.ToBrowseNodesFormViews();
            // A view mapping to None imposes no restriction. Otherwise the entry must allow at
            // least one of the requested views.
            if (allowedViews != BrowseNodesFormViews.None &&
                (_allowedViews & allowedViews) == BrowseNodesFormViews.None)
                return false;

            // Commands
            if (includeCommand && _isCommand)
                return CanViewed;

            // Kind
            if (kinds == BrowseNodeKinds.None)
                return false;

            // Any overlap is enough: Branch|Leaf matches a Leaf-only child.
            if ((_kinds & kinds) == 0)
                return false;

            // Viewable condition
            return CanViewed;
        }

        /// <summary>
        /// This overload is typically used when in asynchronous mode, and some node updates
        /// are done synchronously.
        /// </summary>
        public bool EndUpdate([NotNull] Guid[] updateGuid, [NotNull] BrowseNodeUpdatePhases[] updatePhases,
            [NotNull, ItemNotNull] BrowseErrorCollection errorMessageForBranches,
            [NotNull, ItemNotNull] BrowseErrorCollection errorMessageForLeaves)
        {
            // The result is true if the stored errors changed during this call or through any
            // earlier path that set _errorMessageChanged. The flag is consumed here.
            var result = _errorMessageChanged;
            _errorMessageChanged = false;

            {
                var clearedBranch = false;
                var addedBranch = false;
                // The error and phase state of a kind is touched only by the update currently
                // running for it. A stale guid or Guid.Empty is ignored (see TestUpdate).
                if (TestUpdate(KindIndex.Branches, updateGuid[0]))
                {
                    // Clear current error messages
                    clearedBranch = _updatePhases[0] == BrowseNodeUpdatePhases.None ?
                        (_errorMessages.ClearErrors(BrowseErrorKind.Branch) > 0) :
                        _errorMessages.AnyErrors(BrowseErrorKind.Branch);

                    // Add error messages

                    // First case is first update of async or any update of sync,
                    // second case is update sync call where error for upper level is set
                    if (_updatePhases[0] == BrowseNodeUpdatePhases.None ||
                        (_updatePhases[0] == BrowseNodeUpdatePhases.Part &&
                        ((updatePhases[0] & BrowseNodeUpdatePhases.Part) == BrowseNodeUpdatePhases.Part)))
                    {
                        addedBranch = AddErrorWithSpecificLevels(errorMessageForBranches) > 0;
                    }
                    else
                    {
                        // On later passes errors are not added again, which keeps duplicates out.
                        // The call only reports whether the batch carries an Error or Warning.
                        addedBranch = IsAnyErrorWithSpecificLevels(errorMessageForBranches);
                    }

                    if (addedBranch || clearedBranch)
                        result = true;

                    // Phase transition
                    if ((updatePhases[0] & BrowseNodeUpdatePhases.Done) == BrowseNodeUpdatePhases.Done)
                        _updateGuid[0] = Guid.Empty;
                    // Only these exact values move the phase; any other value leaves it unchanged.
                    // A completion that brought errors leaves the phase at None, so IsUpdated
                    // stays false for that kind.
                    switch (updatePhases[0])
                    {
                        case BrowseNodeUpdatePhases.Part:
                            _updatePhases[0] = BrowseNodeUpdatePhases.Part;
                            break;
                        case BrowseNodeUpdatePhases.Done:
                        case BrowseNodeUpdatePhases.TemporaryDone:
                            _updatePhases[0] = addedBranch ?
                                BrowseNodeUpdatePhases.None : BrowseNodeUpdatePhases.Done;
                            break;
                    }
                }

                var clearedLeaf = false;
                var addedLeaf = false;
                if (TestUpdate(KindIndex.Leaves, updateGuid[1]))
                {
                    // Clear current error messages
                    clearedLeaf =
                        _updatePhases[1] == BrowseNodeUpdatePhases.None ?
                            _errorMessages.ClearErrors(BrowseErrorKind.Leaf) > 0 :
                            _errorMessages.AnyErrors(BrowseErrorKind.Leaf);

                    // Add error messages

                    // First case is first update of async or any update of sync,
                    // second case is update sync call where error for upper level is set
                    if (_updatePhases[1] == BrowseNodeUpdatePhases.None ||
                        (_updatePhases[1] == BrowseNodeUpdatePhases.Part &&
                        ((updatePhases[1] & BrowseNodeUpdatePhases.Part) == BrowseNodeUpdatePhases.Part)))
                    {
                        addedLeaf = AddErrorWithSpecificLevels(errorMessageForLeaves) > 0;
                    }
                    else
                    {
                        addedLeaf = IsAnyErrorWithSpecificLevels(errorMessageForLeaves);
                    }
                    if (addedLeaf || clearedLeaf)
                        result = true;

                    // Phase transition
                    if ((updatePhases[1] & BrowseNodeUpdatePhases.Done) == BrowseNodeUpdatePhases.Done)
                        _updateGuid[1] = Guid.Empty;
                    switch (updatePhases[1])
                    {
                        case BrowseNodeUpdatePhases.Part:
                            _updatePhases[1] = BrowseNodeUpdatePhases.Part;
                            break;
                        case BrowseNodeUpdatePhases.Done:
                        case BrowseNodeUpdatePhases.TemporaryDone:
                            _updatePhases[1] = addedLeaf ?
                                BrowseNodeUpdatePhases.None : BrowseNodeUpdatePhases.Done;
                            break;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Calls the callback methods.
        /// </summary>
        /// <remarks>This method is typically used when in asynchronous mode.</remarks>
        public void EndUpdate([NotNull] BrowseNodeUpdatePhases[] updatePhases)
        {
            if (_callBacks.Count > 0)
            {
                var affectedCallbacks = new List<CallBack>();
                var removalCallbacks = new List<CallBack>();
                foreach (var callBack in _callBacks)
                {
                    var isAffected = false;
                    var toRemove = false;
                    foreach (var i in new[] { 0, 1 })
                    {
                        // A callback is affected when its phase mask overlaps the reported phase
                        // of either kind. A callback that is not affected is still dropped,
                        // without being called, once any kind reports Done.
                        if ((callBack.UpdatePhases[i] & updatePhases[i]) != 0)
                        {
                            isAffected = true;
                            toRemove = true;
                        }
                        else
                        {
                            if ((updatePhases[i] & BrowseNodeUpdatePhases.Done) == BrowseNodeUpdatePhases.Done)
                            {
                                toRemove = true;
                            }
                        }
                    }
                    if (isAffected)
                        affectedCallbacks.Add(callBack);
                    if (toRemove)
                        removalCallbacks.Add(callBack);
                }

                // Erase all affected callbacks, no matter whether they will be re-added again or not
                foreach (var callBack in removalCallbacks)
                {
                    // Callbacks are removed before any is invoked, and the loop walks the copied
                    // list. A callback may therefore call SetCallBack or ResetCallBack on this
                    // entry without disturbing the loop.
                    _callBacks.Remove(callBack);
                }
                var addAgainNotifyCallbacks = new List<CallBack>();
                foreach (var callBack in affectedCallbacks)
                {
                    bool reregisterOwnCallback;
                    callBack.CallBackMethod(callBack.CallParameters, updatePhases,
                        out reregisterOwnCallback, false);
                    var addAgain = false;
                    if (reregisterOwnCallback)
                    {
                        foreach (int i in new[] { 0, 1 })
                        {
                            // An invoked callback is kept only if it asked for that, watches a
                            // kind whose reported phase has no Done bit, and this entry's phase
                            // for that kind is still in progress (neither None nor Done). For
                            // example, reported Part for branches while _updatePhases[0] is Part
                            // keeps it.
                            if (callBack.UpdatePhases[i] != BrowseNodeUpdatePhases.None &&
                                (updatePhases[i] & BrowseNodeUpdatePhases.Done) == 0 &&
                                _updatePhases[i] != BrowseNodeUpdatePhases.None &&
                                _updatePhases[i] != BrowseNodeUpdatePhases.Done)
                            {
                                addAgain = true;
                                break;
                            }
                        }
                    }
                    if (addAgain)
                        addAgainNotifyCallbacks.Add(callBack);
                }

                // Reregister all callbacks again
                _callBacks.AddRange(addAgainNotifyCallbacks);
            }
        }

        /// <summary />
        /// <remarks>
        /// <para>
        /// Since browse tree contains explicitly possibly the same nodes in different branches,
        /// the <see cref="M:System.Object.Equals(System.Object)">Object.Equals()</see> defines a
        /// referential equality - the same <see cref="BrowseNodeWithParent"/> instance is
        /// considered to be the same, while entries for the same <see cref="Node" />
        /// may be considered different.
        /// </para>
        /// </remarks>
        [MustUseReturnValue]
        public override bool Equals(object obj)
        {
            // Equality is by reference. GetHashCode uses the per-instance Id, which never changes,
            // so both stay consistent.
            var objAsBrowseNodeWithParentEntry = obj as BrowseNodeWithParent;
            if (objAsBrowseNodeWithParentEntry == null)
                return false;

            return obj == this;
        }

        /// <summary>
        /// Finds the direct child node that matches the given node.
        /// </summary>
        /// <param name="matchNodeProvider">The object providing the node matching rules.</param>
        /// <param name="node">The node.</param>
        /// <returns>
        /// The matching child node, or <see langword="null" /> if none is found.
        /// </returns>
        [CanBeNull]
        public BrowseNodeWithParent FindNodeByMatchNode([NotNull] IBrowseable matchNodeProvider,
            [NotNull] object node)
        {
            // This searches _nodes regardless of kinds, including dead and deleted children.
            // Children without an object are skipped, the first match wins, and this entry's
            // object is passed as the parent context.
            foreach (var nodeWithParent in _nodes)
            {
                if (nodeWithParent.Node == null)
                    continue;

                if (matchNodeProvider.MatchNode(Node, node, nodeWithParent.Node))
                {
                    return nodeWithParent;
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the tree path into displayed nodePath.
        /// </summary>
        /// <param name="matchNodeProvider">The object providing the node matching rules.</param>
        /// <param name="nodePath">The nodePath.</param>
        /// <returns>Found branch of browse tree, or <see langword="null" /> if path into displayed
        /// nodePath could not be found.
        /// </returns>
        [CanBeNull]
        public BrowseNodeWithParent FindNodePathByMatchNode([NotNull] IBrowseable matchNodeProvider,
            [NotNull] IEnumerable<object> nodePath)
        {
            // The sequence is materialized once so it is not enumerated twice. An empty path
            // returns this entry itself.
            var nodePathAsList = nodePath as IList<object> ?? nodePath.ToList();

            var parentAfterMatchNode = this;
            foreach (var node in nodePathAsList)
            {
                var nodeEntry = parentAfterMatchNode.FindNodeByMatchNode(matchNodeProvider, node);
                if (nodeEntry == null)
                    return null;

                parentAfterMatchNode = nodeEntry;
            }

            return parentAfterMatchNode;
        }

        /// <summary>
        /// Finds the tree paths into displayed nodePath.
        /// </summary>
        /// <param name="matchNodeProvider">The object providing the node matching rules.</param>
        /// <param name="nodePathsWithNull">The nodePath.</param>
        /// <returns>Found paths of browse tree; empty if no paths could be found.
        /// </returns>
        [NotNull, ItemNotNull]
        public Collection<BrowseNodeWithParent> FindNodePathsByMatchNode([NotNull] IBrowseable matchNodeProvider,
            [NotNull, ItemNotNull] IEnumerable<IEnumerable<object>> nodePathsWithNull)
        {
            var result = new Collection<BrowseNodeWithParent>();
            foreach (var nodePathWithNull in nodePathsWithNull)
            {
                if (nodePathWithNull == null)
                    continue;
                var nodeWithParent = FindNodePathByMatchNode(matchNodeProvider, nodePathWithNull);

                if (nodeWithParent != null)
                    result.Add(nodeWithParent);
            }

            return result;
        }

        /// <summary>
        /// Formats the object into a string.
        /// </summary>
        /// <returns>The object formatted into a string.</returns>
        [LocalizationRequired]
        [NotNull]
        public string Format([NotNull] BrowseNodesTexts browseNodesTexts,
            [NotNull] INodePresentation nodePresentation, bool fullPath, BrowseNodesFormView view)
        {
            if (fullPath)
            {
                return ConvertToDisplayString(browseNodesTexts, nodePresentation, NodePath, true, null);
            }
            // Without an object no path is passed, so the temporary display name is used.
            return GetNodeDisplayName(browseNodesTexts, nodePresentation,
                Node == null ? null : NodePath, view, this);
        }

        [MustUseReturnValue]
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        /// <summary>
        /// Gets filter of browse associated tree node.
        /// </summary>
        /// <param name="nodePresentation">The node presentation.</param>
        /// <param name="kind">The kind.</param>
        /// <param name="loadDefaultFilter">
        /// if set to <c>true</c>, the default filter is loaded.
        /// </param>
        /// <param name="predefinedFilters">The predefined filters.</param>
        /// <returns>
        /// filter.
        /// </returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [CanBeNull]
        public object GetFilter([NotNull] INodePresentation nodePresentation, KindIndex kind,
            bool loadDefaultFilter,
            [CanBeNull, ItemNotNull] Dictionary<object, object>[] predefinedFilters)
        {
            // A predefined filter is used only before any filter was loaded for this kind, when no
            // default is forced, and only if it is non-null. The array is indexed by KindIndex, so
            // it needs both entries.
            if (!_filterIsBrowsed[(int)kind] && !loadDefaultFilter && Node != null &&
                predefinedFilters != null)
            {
                object predefinedFilter;
                if (predefinedFilters[(int)kind].TryGetValue(Node, out predefinedFilter))
                {
                    if (predefinedFilter != null)
                    {
                        _filter[(int)kind] = predefinedFilter;
                        _filterIsBrowsed[(int)kind] = true;
                    }
                }
            }

            // If nothing is loaded yet, or the default is forced, the default is fetched. Without
            // an object the filter stays null and is not marked loaded, so a later call tries
            // again.
            if (!_filterIsBrowsed[(int)kind] | loadDefaultFilter)
            {
                _filter[(int)kind] = null;
                if (Node != null)
                {
                    switch (kind)
                    {
                        case KindIndex.Branches:
                            _filter[(int)kind] = nodePresentation.GetDefaultBranchFilter(Node);
                            break;
                        case KindIndex.Leaves:
                            _filter[(int)kind] = nodePresentation.GetDefaultLeafFilter(Node);
                            break;
                    }
                    _filterIsBrowsed[(int)kind] = true;
                }
            }

            return _filter[(int)kind];
        }

        /// <summary>
        /// Gets type of instance node.
        /// </summary>
        /// <returns><see cref="Type"/> of instance node; if <see cref="Node"/> is <see langword="null" />
        /// and the node is not temporary, returns <see langword="null" />.</returns>
        [CanBeNull]
        public Type GetNodeType()
        {
            if (_temporaryType != null)
                return _temporaryType;

            if (Node == null)
                return null;

            return Node.GetType();
        }

        /// <summary>
        /// Gets number of viewed child nodes that are branches and leaves.
        /// </summary>
        /// <returns>The counts of branches and leaves; -1 where not known.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        public int[] GetNumberOfChildrenThatAreViewed()
        {
            // A slot is -1 while that kind has never been updated (phase None). A child that is
            // both branch and leaf counts in both slots. For example, branches Done with two
            // viewable branch children and leaves None gives { 2, -1 }.
            if ((Kinds & BrowseNodeKinds.Branch) != BrowseNodeKinds.Branch)
                return new[] { -1, -1 };

            // Counting starts at 0 only for kinds that have been updated at least once.
            var result = new[]
            {
                _updatePhases[0] == BrowseNodeUpdatePhases.None ? -1 : 0,
                _updatePhases[1] == BrowseNodeUpdatePhases.None ? -1 : 0
            };
            foreach (var node in _nodes)
            {
                if (node.CanViewed)
                {
                    if (result[0] >= 0 &&
                        (node.Kinds & BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch)
                    {
                        result[0] += 1;
                    }
                    if (result[1] >= 0 &&
                        (node.Kinds & BrowseNodeKinds.Leaf) == BrowseNodeKinds.Leaf)
                    {
                        result[1] += 1;
                    }
                }
            }

            return result;
        }

        public bool IsFilterApplied([NotNull] INodePresentation nodePresentation, BrowseNodeKinds kinds)
        {
            var result = false;
            if ((kinds & BrowseNodeKinds.Branch) != 0)
            {
                result = IsFilterApplied(nodePresentation, KindIndex.Branches);
            }
            if ((kinds & BrowseNodeKinds.Leaf) != 0)
            {
                result |= IsFilterApplied(nodePresentation, KindIndex.Leaves);
            }

            return result;
        }

        public bool IsFilterApplied([NotNull] INodePresentation nodePresentation, KindIndex kind)
        {
            // A filter never loaded counts as not applied. The two-argument Equals here is the
            // static object.Equals, so two nulls compare equal. The default is requested from the
            // presentation on every call.
            if (_filterIsBrowsed[(int)kind] && Node != null)
            {
                switch (kind)
                {
                    case KindIndex.Branches:
                        return !Equals(_filter[(int)kind], nodePresentation.GetDefaultBranchFilter(Node));
                    case KindIndex.Leaves:
                        return !Equals(_filter[(int)kind], nodePresentation.GetDefaultLeafFilter(Node));
                }
            }
            return false;
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public bool IsUpdated(BrowseNodeKinds kinds)
        {
            // Requesting no kinds yields true. Each requested kind must be exactly Done.
            var result = true;
            if ((kinds & BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch)
            {
                result &= _updatePhases[0] == BrowseNodeUpdatePhases.Done;
            }
            if ((kinds & BrowseNodeKinds.Leaf) == BrowseNodeKinds.Leaf)
            {
                result &= _updatePhases[1] == BrowseNodeUpdatePhases.Done;
            }

            return result;
        }

        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults",
            Justification = "It's ok, the returnvalue type is string")]
        [LocalizationRequired]
        [CanBeNull]
        public string GetErrorMessages(int maxCount)
        {
            // The list is read backwards and each text is prepended, so the result keeps list
            // order and holds the last maxCount messages. For example, A, B, C with maxCount 2
            // gives "B", newline, "C". Zero gives null, and a negative count gives all. Entries
            // without a Message are skipped and not counted.
            string result = null;
            for (var i = _errorMessages.Count - 1; i >= 0; i--)
            {
                var errorMessage = _errorMessages[i];
                if (errorMessage.Message != null)
                {
                    var messageText = errorMessage.MessageText;
                    if (maxCount == 0)
                        break;
                    if (result == null)
                        result = messageText;
                    else
                        result = messageText + _errorMessageSeparator + result;
                    maxCount--;
                }
            }
            return result;
        }

        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        [NotNull, ItemNotNull]
        public List<Exception> GetErrorMessages()
        {
            var result = new List<Exception>();
            if (_errorMessages.Count > 0)
            {
                foreach (var errorMessage in _errorMessages)
                {
                    // Entries without an exception are wrapped in a BrowseNodesException so every
                    // entry yields one.
                    result.Add(errorMessage.Exception ??
                        new BrowseNodesException(errorMessage).SetErrorId("BriviNex.{F4933F1F}"));
                }
            }
            return result;
        }

        /// <summary>
        /// Determines whether the node of the instance matches the given <paramref name="node"/>
        /// as a child of its parent node, using the rules of the given <paramref name="matchNodeProvider"/>.
        /// </summary>
        /// <param name="matchNodeProvider">The object providing the node matching rules.</param>
        /// <param name="node">The object to be tested.</param>
        /// <returns>
        /// <c>true</c> if the <paramref name="node"/> matches the node of the instance
        /// according to the object matching rules provided by the
        /// <paramref name="matchNodeProvider"/>; otherwise, <c>false</c>.
        /// </returns>
        public bool MatchNode([NotNull] IBrowseable matchNodeProvider, [NotNull] object node)
        {
            // A temporary entry without an object never matches. The parent's object, or null at
            // the root, is the matching context.
            var parentNode = Parent == null ? null : Parent.Node;
            return Node != null && matchNodeProvider.MatchNode(parentNode, node, Node);
        }

        /// <summary>
        /// Determines whether the path of the instance matches the given <paramref name="nodePath"/>.
        /// </summary>
        /// <param name="matchNodeProvider">The object providing the node matching rules.</param>
        /// <param name="nodePath">A path of objects to be tested.</param>
        /// <returns>
        /// <c>true</c> if the instance effectively specifies <paramref name="nodePath"/>
        /// according to the object matching rules provided by the
        /// <paramref name="matchNodeProvider"/>; otherwise, <c>false</c>.
        /// </returns>
        public bool MatchNodePath([NotNull] IBrowseable matchNodeProvider, [NotNull] IEnumerable<object> nodePath)
        {
            var nodePathAsList = nodePath as IList<object> ?? nodePath.ToList();
            return MatchNodePath(matchNodeProvider, NodePath, nodePathAsList);
        }

        /// <summary>
        /// Determines whether the path of the instance matches the given <paramref name="nodePath"/>.
        /// </summary>
        /// <param name="matchNodeProvider">The object providing the node matching rules.</param>
        /// <param name="nodePath">A path of objects to be tested.</param>
        /// <returns>
        /// <c>true</c> if the instance effectively specifies <paramref name="nodePath"/>
        /// according to the object matching rules provided by the
        /// <paramref name="matchNodeProvider"/>; otherwise, <c>false</c>.
        /// </returns>
        public bool MatchNodePath([NotNull] IBrowseable matchNodeProvider, [NotNull] BrowseNodePath nodePath)
        {
            return MatchNodePath(matchNodeProvider, NodePath, nodePath);
        }

        /// <summary>
        /// Determines whether the given <paramref name="nodePathB"/> matches the given
        /// <paramref name="nodePathA"/>.
        /// </summary>
        /// <param name="matchNodeProvider">The object providing the node matching rules.</param>
        /// <param name="nodePathA">The first path of objects to be tested.</param>
        /// <param name="nodePathB">The second path of objects to be tested.</param>
        /// <returns>
        /// <c>true</c> if <paramref name="nodePathA"/> effectively specifies
        /// <paramref name="nodePathB"/> according to the object matching rules provided by the
        /// <paramref name="matchNodeProvider"/>; otherwise, <c>false</c>.
        /// </returns>
        public static bool MatchNodePath([NotNull] IBrowseable matchNodeProvider,
            [NotNull] BrowseNodePath nodePathA, [NotNull] BrowseNodePath nodePathB)
        {
            // Both paths must have the same length. Each element of A is matched against B's
            // element with A's previous element as parent context; the first element gets null.
            // The argument order is (parent, candidate, existing), as in FindNodeByMatchNode.
            var lengthA = nodePathA.Length;
            if (lengthA != nodePathB.Length)
                return false;

            object parentNodeA = null;
            for (var i = 0; i < lengthA; i++)
            {
                var nodeA = nodePathA.NodePath[i];
                var nodeB = nodePathB.NodePath[i];
                if (!matchNodeProvider.MatchNode(parentNodeA, nodeB, nodeA))
                    return false;
                parentNodeA = nodeA;
            }

            return true;
        }

        /// <summary>
        /// Determines whether the given <paramref name="nodePathB"/> matches the browse node
        /// path <paramref name="nodePathA"/>.
        /// </summary>
        /// <param name="matchNodeProvider">The object providing the node matching rules.</param>
        /// <param name="nodePathA">The first browse node path of objects to be tested.</param>
        /// <param name="nodePathB">The second path of objects to be tested.</param>
        /// <returns>
        /// <c>true</c> if <paramref name="nodePathA"/> effectively specifies
        /// <paramref name="nodePathB"/> according to the object matching rules provided by the
        /// <paramref name="matchNodeProvider"/>; otherwise, <c>false</c>.
        /// </returns>
        public static bool MatchNodePath([NotNull] IBrowseable matchNodeProvider, [NotNull] BrowseNodePath nodePathA,
            [NotNull] IEnumerable<object> nodePathB)
        {
            var nodePathBAsList = nodePathB as IList<object> ?? nodePathB.ToList();

            var length = nodePathA.Length;
            // The sequence is materialized first because it is counted and then indexed.
            if (length != nodePathBAsList.Count())
                return false;

            object parentNodeA = null;
            for (var i = 0; i < length; i++)
            {
                var nodeA = nodePathA.NodePath[i];
                var nodeB = nodePathBAsList.ElementAt(i);
                if (!matchNodeProvider.MatchNode(parentNodeA, nodeB, nodeA))
                    return false;
                parentNodeA = nodeA;
            }

            return true;
        }

        /// <summary>
        /// Determines whether the given <paramref name="nodePathA"/> and <paramref name="nodePathB"/>
        /// are exactly equal.
        /// </summary>
        /// <returns>
        /// <c>true</c> if <paramref name="nodePathA"/> and <paramref name="nodePathB"/>
        /// are exactly equal; otherwise, <c>false</c>.
        /// </returns>
        public static bool EqualsNodePath([NotNull] BrowseNodePath nodePathA,
            [NotNull] BrowseNodePath nodePathB)
        {
            // This is exact element equality, unlike MatchNodePath, which uses the provider's
            // matching rules.
            return (nodePathA.Length == nodePathB.Length &&
                nodePathA.NodePath.SequenceEqual(nodePathB.NodePath));
        }

        /// <summary>
        /// Determines whether the browse node path <paramref name="nodePathA"/> path and
        /// the <paramref name="nodePathBWithNull"/> are exactly equal.
        /// </summary>
        /// <returns>
        /// <c>true</c> if <paramref name="nodePathA"/> and <paramref name="nodePathBWithNull"/>
        /// are exactly equal; otherwise, <c>false</c>.
        /// </returns>
        public static bool EqualsNodePath([NotNull] BrowseNodePath nodePathA,
            [NotNull] IEnumerable<object> nodePathBWithNull)
        {
            return (nodePathA.Length == nodePathBWithNull.Count() &&
                nodePathA.NodePath.SequenceEqual(nodePathBWithNull));
        }

        /// <summary>
        /// Determines whether the node path <paramref name="nodePathWithNull"/> is valid.
        /// </summary>
        /// <param name="nodePathWithNull">The nodePath with null.</param>
        /// <param name="minimumLevel">The minimum level.</param>
        /// <returns>a boolean value.</returns>
        public static bool NodePathIsValid([NotNull] IEnumerable<object> nodePathWithNull, int minimumLevel = -1)
        {
            // An empty path is always invalid. A negative minimumLevel disables the length check;
            // minimumLevel 3 with a length-2 path fails. A single null or NoValidNode element
            // invalidates the whole path.
            var nodePathWithNullAsArray = nodePathWithNull as object[] ?? nodePathWithNull.ToArray();
            if (nodePathWithNullAsArray.Length == 0)
                return false;

            if (minimumLevel >= 0 && nodePathWithNullAsArray.Length < minimumLevel)
                return false;

            if (nodePathWithNullAsArray.Any(node => !NodeIsValid(node)))
                return false;

            return true;
        }

        public static bool NodeIsValid([CanBeNull] object node)
        {
            if (node == null)
                return false;

            // NoValidNode marks an entry without an object inside a path (see NodePathInternal),
            // so any path through a temporary entry is invalid.
            if (node == NoValidNode)
                return false;

            return true;
        }

        /// <summary>
        /// A split button runs its main button action, not the drop-down. The method returns true
        /// for any command, even when its object is not a ToolStripItem.
        /// </summary>
        public bool OnDoubleClick([NotNull] IBrowsePresentationHost browsePresentationHost)
        {
            if (IsCommand)
            {
                var node = Node;
                var splitButton = node as ToolStripSplitButton;
                if (splitButton != null)
                {
                    splitButton.PerformButtonClick();
                }
                else
                {
                    var toolStripItem = node as ToolStripItem;
                    if (toolStripItem != null)
                        toolStripItem.PerformClick();
                }
                return true;
            }
            return false;
        }

        public void ResetErrorMessage()
        {
            // A temporary entry with a display name keeps its errors.
            if (Node == null && _temporaryDisplayName != null)
                return;

            if (_errorMessages.Any())
                _errorMessageChanged = true;
            _errorMessages.Clear();
        }

        public void ResetIsUpdated(KindIndex kind)
        {
            _updatePhases[(int)kind] = BrowseNodeUpdatePhases.None;
        }

        public void ResetSelectable(bool resetChildren)
        {
            // Null makes GetSelectable evaluate again on the next request.
            IsSelectable = null;
            if (resetChildren)
            {
                foreach (var node in _nodes)
                    node.ResetSelectable(true);
            }
        }

        public void ResetSelected(bool resetChildren)
        {
            IsSelected = false;
            if (resetChildren)
            {
                foreach (var node in _nodes)
                    node.ResetSelected(true);
            }
        }

        public void ResetCallBack(Guid id)
        {
            // Ids come from SetCallBack as fresh guids, so at most one callback matches.
            var callBack = _callBacks.FirstOrDefault(item => item.Id == id);
            if (callBack != null)
                _callBacks.Remove(callBack);
        }

        public void ResetLineCallBack(Guid lineGuid, bool children)
        {
            // Only the first callback with this line guid is removed on each entry.
            var callBack = _callBacks.FirstOrDefault(item =>
                item.CallParameters != null && item.CallParameters.LineGuid == lineGuid);
            if (callBack != null)
                _callBacks.Remove(callBack);

            if (children)
            {
                foreach (var node in _nodes)
                    node.ResetLineCallBack(lineGuid, true);
            }
        }

        public void ResetLinesCallBack([NotNull] IEnumerable<Guid> lineGuids, bool children)
        {
            var callBack = _callBacks.FirstOrDefault(item =>
                item.CallParameters != null && lineGuids.Contains(item.CallParameters.LineGuid));
            if (callBack != null)
                _callBacks.Remove(callBack);

            if (children)
            {
                foreach (var node in _nodes)
                    node.ResetLinesCallBack(lineGuids, true);
            }
        }

        public void GenerateNewLineGuid(ref Guid lineGuid)
        {
            // Callbacks of the old line are dropped in this whole subtree before a new guid is
            // issued.
            if (lineGuid != Guid.Empty)
                ResetLineCallBack(lineGuid, true);
            lineGuid = Guid.NewGuid();
        }

        public Guid SetCallBack([NotNull] BrowseNodeUpdatePhases[] updatePhases,
            [NotNull] BrowseNodesCallBackMethod callBackMethod,
            [CanBeNull] BrowseNodesCallBackParameters callBackParameters)
        {
            // The phase array is stored as given and indexed by KindIndex, so it needs two slots.
            var id = Guid.NewGuid();
            _callBacks.Add(new CallBack(callBackMethod)
            {
                CallParameters = callBackParameters,
                Id = id,
                UpdatePhases = updatePhases
            });
            return id;
        }

        public void SetFilter([CanBeNull] object filter, KindIndex kind)
        {
            _filter[(int)kind] = filter;
            // A filter set here counts as loaded even when null, so GetFilter will not replace it
            // with the default.
            _filterIsBrowsed[(int)kind] = true;
        }

        public void SetNode([NotNull] IBrowseable browseable, [CanBeNull] object node,
            bool signalingToBrowseable, [NotNull] BrowseNodeTracker nodePathTracker)
        {
            // The type is captured before Node is replaced. If the object is cleared to null, the
            // entry becomes temporary with its former type, and GetNodeType still answers. A
            // non-null object ends the temporary state and drops OriginalNode.
            var previousType = GetNodeType();
            var previousNode = Node;
            Node = node;
            if (node != null)
            {
                _temporaryType = null;
                OriginalNode = null;
            }
            else if (_temporaryType == null)
            {
                _temporaryType = previousType;
            }

            // All per-object state is discarded so the new object is browsed from scratch.
            // RetrieveKinds runs before CannotBeBrowsed is reset because a change of the Branch
            // bit already triggers child cleanup and a phase reset.
            _updatePhases[0] = BrowseNodeUpdatePhases.None;
            _updatePhases[1] = BrowseNodeUpdatePhases.None;
            ResetErrorMessage();
            _imageGuids = null;
            IsSelectable = null;
            RetrieveKinds(browseable, signalingToBrowseable);
            CannotBeBrowsed = new BrowseNodeKindBool();

            // The tracker is told only when an object was replaced, not when one is set for the
            // first time. Level is this entry's depth: 0 for the root.
            if (previousNode != null)
                nodePathTracker.AddChangedNode(Level, previousNode, node);
        }

        public void RetrieveKinds([NotNull] IBrowseable browseable, bool signallingToBrowseable)
        {
            if (Node == null)
                return;

            // A manual addition is announced only when requested and the parent has an object. A
            // null object leaves Kinds unchanged.
            if (signallingToBrowseable && IsManuallyAdded)
            {
                var parentNode = Parent?.Node;
                if (parentNode != null)
                    browseable.NodeAdded(parentNode, Node);
            }

            Kinds = RetrieveKinds(browseable, Parent?.Node, Node, BrowseNodeKinds.None);
        }

        [NotNull]
        public Guid[] StartUpdate(BrowseNodeKinds kinds, bool forceUpdate)
        {
            // One guid serves both kinds, and Guid.Empty in a result slot means that kind was not
            // started. A kind is not started when it is already Done, when another update holds
            // its guid, or while errors of that kind are stored, unless forceUpdate is set. For
            // example, kinds Branch with phase None, no guid and no errors gives { g, Guid.Empty
            // }.
            var updateGuid = Guid.NewGuid();
            var result = new[] { Guid.Empty, Guid.Empty };

            if ((kinds & BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch)
            {
                // Forcing drops a Done phase so the check below lets the update start.
                if (forceUpdate)
                    _updatePhases[0] = BrowseNodeUpdatePhases.None;
                if (_updatePhases[0] != BrowseNodeUpdatePhases.Done)
                {
                    if (forceUpdate ||
                        (_updateGuid[0] == Guid.Empty && !_errorMessages.AnyErrors(BrowseErrorKind.Branch)))
                    {
                        _updateGuid[0] = updateGuid;
                        result[0] = updateGuid;
                        _updatePhases[0] = BrowseNodeUpdatePhases.None;
                    }
                }
            }

            if ((kinds & BrowseNodeKinds.Leaf) == BrowseNodeKinds.Leaf)
            {
                if (forceUpdate)
                    _updatePhases[1] = BrowseNodeUpdatePhases.None;
                if (_updatePhases[1] != BrowseNodeUpdatePhases.Done)
                {
                    if (forceUpdate ||
                        (_updateGuid[1] == Guid.Empty && !_errorMessages.AnyErrors(BrowseErrorKind.Leaf)))
                    {
                        _updateGuid[1] = updateGuid;
                        result[1] = updateGuid;
                        _updatePhases[1] = BrowseNodeUpdatePhases.None;
                    }
                }
            }

            // Errors of kind Other are dropped at every start, except on a temporary entry that
            // has a display name (same rule as ResetErrorMessage).
            if (Node != null || _temporaryDisplayName == null)
            {
                if (_errorMessages.ClearErrors(BrowseErrorKind.Other) > 0)
                    _errorMessageChanged = true;
            }

            return result;
        }

        public bool TestUpdate(KindIndex updateIndex, Guid updateGuid)
        {
            // Guid.Empty never matches, even though an idle kind stores Guid.Empty.
            if (updateGuid.Equals(Guid.Empty))
                return false;

            return updateGuid.Equals(_updateGuid[(int)updateIndex]);
        }

        [LocalizationRequired]
        [MustUseReturnValue]
        public override string ToString()
        {
            if (Node == null)
                return BrowseNodesControl.GetMessage(null, BrowseNodesTextId.NullNodeDisplayName, null);

            return Node.ToString();
        }

        /// <summary>
        /// If the entry stays a browsable branch, its phases are only reset so it is browsed again.
        /// Otherwise its children are pruned. Manual children stay while the entry is still a
        /// branch. A child that is selected, or has a selected descendant, stays but is flagged
        /// deleted so the selection is not lost.
        /// </summary>
        private void AfterCannotBeBrowsedChangedOrBranchChanged()
        {
            var resetUpdated = false;
            if (!CannotBeBrowsed.IsTrue() && (Kinds & BrowseNodeKinds.Branch) != 0)
            {
                resetUpdated = true;
            }
            else
            {
                // Removal is collected first because _nodes cannot change while it is being
                // enumerated.
                var nodesToRemove = new Collection<BrowseNodeWithParent>();
                foreach (var node in _nodes)
                {
                    if (!node.IsManuallyAdded || (Kinds & BrowseNodeKinds.Branch) == 0)
                    {
                        if (node.IsSelected || node.HasSelected)
                        {
                            node.IsDeleted = true;
                        }
                        else
                        {
                            nodesToRemove.Add(node);
                            resetUpdated = true;
                        }
                    }
                }

                foreach (var node in nodesToRemove)
                    _nodes.Remove(node);
            }

            // Phases are reset only when a child was actually removed or the entry is a browsable
            // branch.
            if (resetUpdated)
            {
                ResetIsUpdated(KindIndex.Branches);
                ResetIsUpdated(KindIndex.Leaves);
            }
        }

        public void RemoveKinds(BrowseNodeKinds kindsToRemove, bool refresh2017, [NotNull] IBrowseable browseable)
        {
            var nodesToRemove = new List<BrowseNodeWithParent>();
            foreach (var node in _nodes)
            {
                if (!node.IsDead)
                {
                    // In refresh mode the grandchildren are pruned completely before the child
                    // itself is judged.
                    if (refresh2017)
                        node.RemoveKinds(BrowseNodeKinds.All, false, browseable);

                    // A live child is kept when it is not deleted, or when it is selected or has a
                    // selected descendant. Outside refresh mode, a deleted child is also kept
                    // unless kindsToRemove is All or equals the child's kinds exactly. Dead
                    // children are always removed.
                    if (!node.IsDeleted ||
                        (!refresh2017 && kindsToRemove != BrowseNodeKinds.All && node.Kinds != kindsToRemove) ||
                        node.IsSelected || node.HasSelected)
                        continue;
                }
                nodesToRemove.Add(node);
            }

            foreach (var node in nodesToRemove)
            {
                // The child is marked dead first so its deletion callbacks fire. Then its subtree
                // is dropped and the browseable cache for it is invalidated.
                node.IsDead = true;
                node.RemoveAll(browseable);
                _nodes.Remove(node);
            }
        }

        /// <summary>
        /// This sentinel is compared by reference only.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public static object NoValidNode = new object();

        /// <summary>
        /// Holds one update notification: the method, its parameters, and the phases per kind that
        /// wake it.
        /// </summary>
        public class CallBack
        {
            public CallBack([NotNull] BrowseNodesCallBackMethod callBackMethod)
            {
                CallBackMethod = callBackMethod;
            }

            [NotNull]
            public BrowseNodesCallBackMethod CallBackMethod { get; }

            [NotNull]
            public BrowseNodeUpdatePhases[] UpdatePhases
            {
                get { return _updatePhases; }
                set { _updatePhases = value; }
            }

            [NotNull]
            private BrowseNodeUpdatePhases[] _updatePhases = new BrowseNodeUpdatePhases[2];

            /// <summary>
            /// Gets or sets the parameters passed to the callback method.
            /// </summary>
            /// <remarks>
            /// <para>
            /// A <see langword="null" /> is an allowed value.
            /// </para>
            /// </remarks>
            [CanBeNull]
            public BrowseNodesCallBackParameters CallParameters { get; set; }

            public Guid Id { get; set; }

            [UsedImplicitly]
            private void ObjectInvariant()
            {
            }
        }

        /// <summary>
        /// Callbacks invoked when the node is deleted.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly HashSet<Action> _nodeDeletionCallbacks = new HashSet<Action>(ReferenceEqualityComparer<Action>.Default);


        /// <summary>
        /// Null sorts before non-null, and two nulls are equal. The Container bit is ignored unless
        /// it is the only masked bit. The remaining kinds are then compared by numeric value.
        /// </summary>
        public static int CompareNodeKinds([CanBeNull] BrowseNodeWithParent nodeX, [CanBeNull] BrowseNodeWithParent nodeY,
            BrowseNodeKinds kindsMask)
        {
            if (nodeX == null)
            {
                if (nodeY != null)
                {
                    return -1;
                }
            }
            else
            {
                if (nodeY == null)
                {
                    return +1;
                }
            }
            {
                if (nodeX != null)
                {
                    var kindsX = nodeX.Kinds & kindsMask;
                    if ((kindsX & ~BrowseNodeKinds.Container) != 0)
                        kindsX &= ~BrowseNodeKinds.Container;
                    var kindsY = nodeY.Kinds & kindsMask;
                    if ((kindsY & ~BrowseNodeKinds.Container) != 0)
                        kindsY &= ~BrowseNodeKinds.Container;
                    if (kindsX != kindsY)
                    {
                        if (kindsX < kindsY)
                        {
                            return -1;
                        }
                        else
                        {
                            return +1;
                        }
                    }
                }
                return 0;
            }
        }

        [CanBeNull]
        private Type _temporaryType;
        [CanBeNull]
        private string _temporaryDisplayName;

        private void NodeDeleted()
        {
            if (_nodeDeletionCallbacks.Count == 0)
                return;
            // The set is copied and emptied before the callbacks run. Each registration fires at
            // most once, and a callback may register or unregister without breaking the loop.
            var nodeDeletionCallbacks = _nodeDeletionCallbacks.ToArray();
            _nodeDeletionCallbacks.Clear();
            foreach (var callback in nodeDeletionCallbacks)
            {
                callback();
            }
        }

        /// <summary>
        /// Only Error and Warning entries are stored. The count returned tells callers whether
        /// anything changed.
        /// </summary>
        private int AddErrorWithSpecificLevels([NotNull, ItemNotNull]
            IReadOnlyList<BrowseErrorMessage> errorMessages)
        {
            var result = 0;
            foreach (var error in errorMessages)
            {
                switch (error.Level)
                {
                    case BrowseErrorLevel.Error:
                    case BrowseErrorLevel.Warning:
                        _errorMessages.Add(error);
                        result++;
                        break;
                    case BrowseErrorLevel.Temporary:
                    case BrowseErrorLevel.Information:
                        break;
                }
            }

            return result;
        }

        private static bool IsAnyErrorWithSpecificLevels(
            [NotNull, ItemNotNull] IReadOnlyList<BrowseErrorMessage> errorMessages)
        {
            foreach (var error in errorMessages)
            {
                switch (error.Level)
                {
                    case BrowseErrorLevel.Error:
                    case BrowseErrorLevel.Warning:
                        return true;
                    case BrowseErrorLevel.Temporary:
                    case BrowseErrorLevel.Information:
                        break;
                }
            }

            return false;
        }

        /// <summary>
        /// A child qualifies if it has at least one of anyFromKinds, all of requiredKinds, and is
        /// manually added. For example, anyFromKinds Branch|Leaf with requiredKinds Leaf takes a
        /// Leaf child but not a Branch-only child.
        /// </summary>
        private static void AddManuallyAddedToList(
            [NotNull, ItemNotNull] ICollection<IEnumerable<object>> list,
            [CanBeNull] BrowseNodeWithParent parent,
            BrowseNodeKinds anyFromKinds, BrowseNodeKinds requiredKinds, bool allLevels)
        {
            if (parent == null)
                return;
            foreach (var node in parent.Nodes)
            {
                // Cache condition
                if (node.CanAddToManuallyAdded)
                {
                    // Own test and addition
                    if ((node.Kinds & anyFromKinds) != 0 &&
                        (node.Kinds & requiredKinds) == requiredKinds && node.IsManuallyAdded)
                    {
                        list.Add(node.NodePath.NodePath);
                    }

                    // Child collection
                    if (allLevels && (node.Kinds & BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch)
                    {
                        AddManuallyAddedToList(list, node,
                            anyFromKinds, requiredKinds, allLevels);
                    }
                }
            }
        }

        /// <summary>
        /// This recurses only into children that pass CanAddToFilters and are branches.
        /// </summary>
        private static void AddFiltersToDictionary([NotNull] INodePresentation nodePresentation,
            [NotNull, ElementsNotNull] IDictionary<object, object> dictionary,
            [CanBeNull] BrowseNodeWithParent parent,
            BrowseNodeKinds filterKinds, bool allLevels)
        {
            if (parent == null)
                return;
            foreach (var node in parent.Nodes)
            {
                // Cache condition
                if (node.CanAddToFilters)
                {
                    // Own test and addition
                    if ((filterKinds & BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch &&
                        node.IsFilterApplied(nodePresentation, BrowseNodeKinds.Branch))
                    {
                        // Node check
                        var filter = node.GetFilter(nodePresentation,
                            KindIndex.Branches, false, null);
                        if (filter != null)
                        {
                            if (node.Node != null)
                            {
                                // Branch and leaf filters share the object as key, so when both
                                // are applied the leaf filter below replaces the branch filter.
                                dictionary[node.Node] = filter;
                            }
                        }
                    }

                    if ((filterKinds & BrowseNodeKinds.Leaf) == BrowseNodeKinds.Leaf &&
                        node.IsFilterApplied(nodePresentation, BrowseNodeKinds.Leaf))
                    {
                        // Node check
                        var filter = node.GetFilter(nodePresentation,
                            KindIndex.Leaves, false, null);
                        if (filter != null)
                        {
                            if (node.Node != null)
                            {
                                dictionary[node.Node] = filter;
                            }
                        }
                    }

                    // Child collection
                    if (allLevels && (node.Kinds & BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch)
                    {
                        AddFiltersToDictionary(nodePresentation, dictionary, node,
                            filterKinds, allLevels);
                    }
                }
            }
        }


        private void InvalidateBrowseableCache([NotNull] IBrowseable browseable)
        {
            // The cache is invalidated at most once per Browse call; the flag is reset afterwards.
            if (!IsBrowseWasCalled)
                return;

            var node = Node;
            if (node == null)
                return;
            browseable.InvalidateCache(node);
            IsBrowseWasCalled = false;
        }

        /// <summary>
        /// Children are marked dead depth-first, which fires their deletion callbacks, before the
        /// collection is cleared.
        /// </summary>
        public void RemoveAll([NotNull] IBrowseable browseable)
        {
            foreach (var node in _nodes)
            {
                node.IsDead = true;
                node.RemoveAll(browseable);
            }
            _nodes.Clear();
            InvalidateBrowseableCache(browseable);
        }

        public void RegisterNodeDeletionCallback([NotNull] Action callback)
        {
            // Registrations on a deleted or dead entry are refused because they would never fire.
            if (IsDeleted || IsDead)
                return;
            _nodeDeletionCallbacks.Add(callback);
        }

        public void UnregisterNodeDeletionCallback([NotNull] Action callback)
        {
            _nodeDeletionCallbacks.Remove(callback);
        }

        /// <summary>
        /// Merges one browse result into the direct children. Entries that match an existing child
        /// refresh it. Leftover entries become new children. The caller's dictionary is always
        /// empty afterwards, unless it was null.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public void UpdateNodes([NotNull] IBrowseable matchNodeProvider,
            [CanBeNull, ElementsNotNull] Dictionary<object, BrowseNodeToUpdate> nodes,
            BrowseNodeKinds updatedKinds, bool updateCannotBeBrowsed,
            [CanBeNull] Predicate<object> selectableFilter, [NotNull] BrowseNodeTracker nodePathTracker,
            bool refresh2017, [NotNull] BrowseNodeUpdatePhases[] updatePhases)
        {
            if (nodes == null)
                return;

            // Rejected objects are dropped before matching, so they neither refresh an existing
            // child nor get added. The keys are copied first so the dictionary can be changed
            // while looping.
            if (selectableFilter != null)
            {
                foreach (var key in nodes.Keys.ToArray())
                {
                    if (!selectableFilter(key))
                        nodes.Remove(key);
                }
            }

            foreach (var nodeWithParent in _nodes)
            {
                if (nodeWithParent.IsDead)
                    continue;

                BrowseNodeToUpdate nodeToUpdate = null;
                // In this mode every child starts over. Its phases and errors are reset, and its
                // own children are flagged deleted, so only the next browse of that child confirms
                // them again.
                if (refresh2017)
                {
                    nodeWithParent.ResetIsUpdated(KindIndex.Branches);
                    nodeWithParent.ResetIsUpdated(KindIndex.Leaves);
                    nodeWithParent.ResetErrorMessage();
                    foreach (var child in nodeWithParent._nodes)
                        child.IsDeleted = true;
                }

                var node = nodeWithParent.Node;
                if (node != null)
                {
                    // Children that came from a browse are found by dictionary key equality. Other
                    // children, such as manual or temporary ones, are compared against every key
                    // with the matching rules, and the first match wins.
                    if (nodeWithParent.WasLoadedThroughBrowseable)
                    {
                        nodes.TryGetValue(node, out nodeToUpdate);
                    }
                    else
                    {
                        foreach (var pair in nodes)
                        {
                            if (matchNodeProvider.MatchNode(Node, node, pair.Key))
                            {
                                nodeToUpdate = pair.Value;
                                break;
                            }
                        }
                    }
                }

                if (nodeToUpdate != null)
                {
                    var oldNode = nodeWithParent.Node;
                    // A matched child takes over the browsed object and becomes a browsed child.
                    // It loses the manual flag and edit and delete rights. Setting IsDeleted to
                    // false also fires and clears its deletion callbacks.
                    nodeWithParent.Node = nodeToUpdate.Node;
                    nodeWithParent.IsLastBrowsed = true;
                    nodeWithParent.WasLoadedThroughBrowseable = true;
                    nodeWithParent.IsManuallyAdded = false;
                    nodeWithParent.CanEdited = false;
                    nodeWithParent.CanDeleted = false;
                    nodeWithParent.IsDeleted = false;
                    if (updateCannotBeBrowsed)
                    {
                        var nodeHasChildren = nodeToUpdate.NodeHasChildren;
                        // A null NodeHasChildren means nothing is known, so the default value is
                        // used. Otherwise "has children" is inverted into "cannot be browsed".
                        nodeWithParent.CannotBeBrowsed = ReferenceEquals(nodeHasChildren, null)
                            ? new BrowseNodeKindBool()
                            : nodeHasChildren.Not();
                    }
                    nodeWithParent.Kinds = nodeToUpdate.Kinds;
                    nodeWithParent.ResetSelectable(false);
                    // This takes the entry out so the loop below does not add it again as a new
                    // child.
                    nodes.Remove(nodeToUpdate.Node);
                    if (oldNode != null)
                        nodePathTracker.AddChangedNode(Level + 1, oldNode, nodeWithParent.Node);
                }
                else
                {
                    // An unmatched child is judged only when every updated kind it carries has
                    // reached Done. For example, with updatedKinds Branch|Leaf, a Leaf child and a
                    // leaf phase of Part, the child is left untouched until a later pass.
                    var updateComplete = true;
                    if ((updatedKinds & BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch &&
                        (nodeWithParent.Kinds & BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch &&
                        updatePhases[0] != BrowseNodeUpdatePhases.Done)
                    {
                        updateComplete = false;
                    }
                    if ((updatedKinds & BrowseNodeKinds.Leaf) == BrowseNodeKinds.Leaf)
                    {
                        if (updateComplete &&
                            (nodeWithParent.Kinds & BrowseNodeKinds.Leaf) == BrowseNodeKinds.Leaf &&
                            updatePhases[1] != BrowseNodeUpdatePhases.Done)
                        {
                            updateComplete = false;
                        }
                    }

                    if (updateComplete)
                    {
                        // In refresh mode, a browsed child that the completed browse no longer
                        // returns is flagged deleted. Manually added children are spared.
                        if (refresh2017 && !nodeWithParent.IsManuallyAdded)
                            nodeWithParent.IsDeleted = true;

                        // A manual child, or a child whose kinds equal exactly the updated kinds,
                        // only loses IsLastBrowsed. A child with more kinds sheds just the updated
                        // ones. For example, Branch|Leaf with updatedKinds Leaf leaves Branch,
                        // which does not change the Branch bit.
                        if ((nodeWithParent.Kinds & updatedKinds) != 0)
                        {
                            if (nodeWithParent.IsManuallyAdded)
                                nodeWithParent.IsLastBrowsed = false;
                            else if (nodeWithParent.Kinds == updatedKinds)
                                nodeWithParent.IsLastBrowsed = false;
                            else
                                nodeWithParent.Kinds &= ~updatedKinds;
                        }
                    }
                }
            }

            foreach (var pair in nodes)
            {
                var nodeToUpdate = pair.Value;
                // New children from a browse are never manual, editable or deletable.
                var addedNode = AddNode(nodeToUpdate.Kinds, nodeToUpdate.Node, false, false, false);
                if (updateCannotBeBrowsed)
                {
                    var nodeHasChildren = nodeToUpdate.NodeHasChildren;
                    addedNode.CannotBeBrowsed = ReferenceEquals(nodeHasChildren, null)
                        ? new BrowseNodeKindBool()
                        : nodeHasChildren.Not();
                }
                addedNode.IsLastBrowsed = true;
                addedNode.WasLoadedThroughBrowseable = true;
            }

            nodes.Clear();
        }

        [UsedImplicitly]
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private static void ClassInvariant()
        {
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Static methods

        /// <summary>
        /// Adds a new node into the <see cref="Nodes"/> of the given parent, unless a matching node exists already.
        /// </summary>
        /// <param name="matchNodeProvider">The object providing the node matching rules.</param>
        /// <param name="parent">The parent.</param>
        /// <param name="node">The node to be added.</param>
        /// <param name="kinds">The kinds of the node.</param>
        /// <param name="manuallyAdded">
        /// <c>true</c> if node was added manually; otherwise, <c>false</c>.
        /// </param>
        /// <param name="nodeAdded">
        /// Returns <c>true</c> if a new node was added; <c>false</c> if an existing matching node was found.
        /// </param>
        /// <returns>
        /// The node added or found.
        /// </returns>
        [CanBeNull]
        public static BrowseNodeWithParent AddNodeByMatchNode([NotNull] IBrowseable matchNodeProvider,
            [CanBeNull] BrowseNodeWithParent parent, [NotNull] object node,
            BrowseNodeKinds? kinds, bool manuallyAdded, out bool nodeAdded)
        {
            // A null object throws. A null parent, or an existing match whose kinds differ from
            // the requested kinds, returns null with nodeAdded false. A null kinds value accepts
            // any existing match and creates new entries with None.
            var parentAfterMatchNode = parent;
            if (node == null)
                throw new InvalidOperationException(BrowseNodesControl.GetMessage(null,
                    BrowseNodesTextId.ErrSelectedNodePathContainsNullNodeTextFormat, null)).SetErrorId(
                    "BriviNex.{CD57491D}");
            nodeAdded = false;
            if (parentAfterMatchNode == null)
                return null; // Error of programmer...

            // Explicit condition
            var isManuallyAdded = manuallyAdded;
            var kindsValue = kinds;

            // Add
            var found = parentAfterMatchNode.FindNodeByMatchNode(matchNodeProvider, node);
            if (found == null)
            {
                // For a new entry the manual flag also grants edit and delete rights.
                found = parentAfterMatchNode.AddNode(kindsValue ?? BrowseNodeKinds.None,
                    node, isManuallyAdded, isManuallyAdded, isManuallyAdded);
                nodeAdded = true;
            }
            else
            {
                if (kinds != null)
                {
                    if (kinds.Value != found.Kinds)
                        return null;
                }
            }

            parentAfterMatchNode = found;

            return found;
        }

        [LocalizationRequired]
        [NotNull]
        public static string Format([NotNull] BrowseNodesTexts browseNodesTexts,
            [NotNull] INodePresentation nodePresentation, [CanBeNull] object obj, bool fullPath,
            BrowseNodesFormView view)
        {
            var nodeWithParent = GetNodeWithParent(obj);
            if (nodeWithParent == null)
                return browseNodesTexts.NullNodeWithParentText;

            return nodeWithParent.Format(browseNodesTexts, nodePresentation, fullPath, view);
        }

        /// <summary>
        /// Gets the filter of browse associated tree node.
        /// </summary>
        /// <param name="nodePresentation">The node presentation.</param>
        /// <param name="kind">The kind.</param>
        /// <param name="obj">The object.</param>
        /// <param name="loadDefault">if set to <c>true</c>, the default filter is loaded.</param>
        /// <param name="predefinedFilters">The predefined filters.</param>
        /// <returns>
        /// filter.
        /// </returns>
        [CanBeNull]
        public static object GetFilter([NotNull] INodePresentation nodePresentation, KindIndex kind,
            [CanBeNull] object obj, bool loadDefault,
            [CanBeNull, ItemNotNull] Dictionary<object, object>[] predefinedFilters)
        {
            var nodeWithParent = GetNodeWithParent(obj);
            if (nodeWithParent != null)
            {
                return nodeWithParent.GetFilter(nodePresentation, kind, loadDefault,
                    predefinedFilters);
            }
            return null;
        }

        public static BrowseNodeKinds GetKinds([CanBeNull] object obj)
        {
            var nodeWithParent = GetNodeWithParent(obj);
            if (nodeWithParent != null)
            {
                return nodeWithParent.Kinds;
            }
            return BrowseNodeKinds.None;
        }

        [NotNull]
        [ItemNotNull]
        public static IEnumerable<IEnumerable<object>> GetManuallyAdded([CanBeNull] BrowseNodeWithParent parent,
            BrowseNodeKinds anyFromKinds, BrowseNodeKinds requiredKinds, bool allLevels)
        {
            if (parent == null)
                return Array.Empty<IEnumerable<object>>();

            var result = new List<IEnumerable<object>>();
            AddManuallyAddedToList(result, parent, anyFromKinds, requiredKinds, allLevels);

            return result;
        }

        /// <summary>
        /// Gets filters of nodes as defined by <paramref name="filterKinds"/> and "allLevels" flag.
        /// </summary>
        /// <param name="filters">The filters.</param>
        /// <param name="nodePresentation">The node presentation.</param>
        /// <param name="parent">The parent.</param>
        /// <param name="filterKinds">denotes kinds to be filter (Branch or Leaf).</param>
        /// <param name="allLevels">if <see langword="true"/> filters are taken
        /// from all levels.</param>
        public static void GetFilters([NotNull, ElementsNotNull] Dictionary<object, object> filters,
            [NotNull] INodePresentation nodePresentation,
            [CanBeNull] BrowseNodeWithParent parent, BrowseNodeKinds filterKinds, bool allLevels)
        {
            if (parent == null)
                return;

            // Own test and addition
            AddFiltersToDictionary(nodePresentation, filters, parent, filterKinds, allLevels);
        }

        [CanBeNull]
        public static object GetNode([CanBeNull] object obj)
        {
            var nodeWithParent = GetNodeWithParent(obj);
            if (nodeWithParent != null)
            {
                return nodeWithParent.Node;
            }
            return null;
        }

        /// <summary>
        /// Gets node's displayName of browse TreeNode.
        /// </summary>
        /// <param name="browseNodesTexts">The browse nodes texts.</param>
        /// <param name="nodePresentation">The node presentation.</param>
        /// <param name="nodePathWithNull">The node path.</param>
        /// <param name="view">The view.</param>
        /// <param name="nodeWithParent">The browseNode</param>
        /// <returns>
        /// The format into displayName for text presentation of node.
        /// </returns>
        [LocalizationRequired]
        [NotNull]
        public static string GetNodeDisplayName([NotNull] BrowseNodesTexts browseNodesTexts,
                [NotNull] INodePresentation nodePresentation,
                [CanBeNull] IEnumerable<object> nodePathWithNull, BrowseNodesFormView view,
                [CanBeNull] BrowseNodeWithParent nodeWithParent = null)
        {
            // A path is derived from the entry only when it has an object. An invalid or missing
            // path shows the temporary display name, or an empty string.
            var nodePathWithNullLocal = nodePathWithNull;
            if (nodePathWithNullLocal == null)
                nodePathWithNullLocal = nodeWithParent?.Node != null ? nodeWithParent.NodePath.NodePath : null;
            if (nodePathWithNullLocal == null || !BrowseNodeWithParent.NodePathIsValid(nodePathWithNullLocal))
                return nodeWithParent?._temporaryDisplayName ?? "";

            var lastObject = nodePathWithNullLocal.LastOrDefault();
            if (lastObject == null)
                return nodeWithParent?._temporaryDisplayName ?? "";

            var result = nodePresentation.GetDisplayName(nodePathWithNullLocal,
                view.ToBrowseNodesFormViews());
            if (result != null)
                return result;

            var type = nodeWithParent == null ? lastObject.GetType() : nodeWithParent.GetNodeType();
            // The type name is empty when the entry knows no type at all.
            return string.Format(CultureInfo.CurrentCulture, browseNodesTexts.UnknownNodeDisplayNameTextFormat,
                type == null ? "" : nodePresentation.GetTypeName(type) ?? type.Name);
        }

        [LocalizationRequired]
        [NotNull]
        public static string GetNodeDisplayName([NotNull] BrowseNodesTexts browseNodesTexts,
                [NotNull] INodePresentation nodePresentation,
                [CanBeNull] BrowseNodePath nodePath, BrowseNodesFormView view,
                [CanBeNull] BrowseNodeWithParent nodeWithParent = null)
        {
            var nodePathLocal = nodePath ?? (nodeWithParent?.Node != null ? nodeWithParent.NodePath : null);
            if (nodePathLocal == null || !nodePathLocal.IsValid(-1))
                return nodeWithParent?._temporaryDisplayName ?? "";

            var lastObject = nodePathLocal.LastNode;
            if (lastObject == null)
                return nodeWithParent?._temporaryDisplayName ?? "";

            var result = nodePresentation.GetDisplayName(nodePathLocal.NodePath,
                view.ToBrowseNodesFormViews());
            if (result != null)
                return result;

            var type = nodeWithParent == null ? lastObject.GetType() : nodeWithParent.GetNodeType();
            return string.Format(CultureInfo.CurrentCulture, browseNodesTexts.UnknownNodeDisplayNameTextFormat,
                type == null ? "" : nodePresentation.GetTypeName(type) ?? type.Name);
        }

        public static int GetNodeLevel([CanBeNull] object obj)
        {
            var nodeWithParent = GetNodeWithParent(obj);
            if (nodeWithParent != null)
            {
                return nodeWithParent.Level;
            }
            return -1;
        }

        [NotNull]
        public static BrowseNodePath GetNodePath([CanBeNull] object obj)
        {
            var nodeWithParent = GetTag(obj) as BrowseNodeWithParent;
            return nodeWithParent == null ? BrowseNodePath.Empty : nodeWithParent.NodePath;
        }

        [NotNull]
        public static BrowseNodePath GetNodePath([CanBeNull] object obj,
                [CanBeNull] out BrowseNodeWithParent nodeWithParent, out bool isManual)
        {
            var nodeWithParentLocal = GetTag(obj) as BrowseNodeWithParent;
            if (nodeWithParentLocal != null)
            {
                isManual = nodeWithParentLocal.IsManuallyAdded;
                nodeWithParent = nodeWithParentLocal;
                return nodeWithParentLocal.NodePath;
            }
            else
            {
                isManual = false;
                nodeWithParent = null;
                return BrowseNodePath.Empty;
            }
        }

        /// <summary>
        /// Converts the browse node path (<see cref="BrowseNodePath"/>) to a display string in form of a sequence of object
        /// names of objects in the node paths.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The display string contains for each object in the <paramref name="nodePath"/> the name in the node path
        /// combined with provider's ("server") type name if <paramref name="useTypeName"/> is set to
        /// <see langword="true" />, or provider's display name otherwise.
        /// </para>
        /// </remarks>
        /// <param name="browseNodesTexts"> object containing texts</param>
        /// <param name="nodePresentation"> node presentation.</param>
        /// <param name="nodePath">The node path including providers.</param>
        /// <param name="useTypeName">
        /// If <see langword="true" />, returns "Provider-Type / Display-Name", otherwise return
        /// the display name only.
        /// </param>
        /// <param name="nodeWithParent">The browse node used for the display name of the last node, if any.</param>
        /// <returns>
        /// The display string.
        /// </returns>
        [LocalizationRequired]
        [NotNull]
        public static string ConvertToDisplayString([NotNull] BrowseNodesTexts browseNodesTexts,
            [NotNull] INodePresentation nodePresentation,
            [NotNull] BrowseNodePath nodePath, bool useTypeName = true,
            [CanBeNull] BrowseNodeWithParent nodeWithParent = null)
        {
            return ConvertToDisplayString(browseNodesTexts, nodePresentation,
                nodePath.NodePath, useTypeName, nodeWithParent);
        }

        /// <summary>
        /// Converts the node path to a display string in form of a sequence of object
        /// names of objects in the node paths.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The display string contains for each object in the <paramref name="nodePathWithNull"/> the name in the node path
        /// combined with provider's ("server") type name if <paramref name="useTypeName"/> is set to
        /// <see langword="true" />, or provider's display name otherwise.
        /// </para>
        /// </remarks>
        /// <param name="browseNodesTexts"> object containing texts</param>
        /// <param name="nodePresentation"> object containing node presentation.</param>
        /// <param name="nodePathWithNull">The node path together with possible <c>null</c> objects included.</param>
        /// <param name="useTypeName">
        /// If <see langword="true" />, returns "Provider-Type / Display-Name", otherwise return
        /// the display name only.
        /// </param>
        /// <param name="nodeWithParent">The browse node used for the display name of the last node, if any.</param>
        /// <returns>
        /// The display string.
        /// </returns>
        [LocalizationRequired]
        [NotNull]
        public static string ConvertToDisplayString([NotNull] BrowseNodesTexts browseNodesTexts,
            [NotNull] INodePresentation nodePresentation,
            [NotNull] IEnumerable<object> nodePathWithNull, bool useTypeName = true,
            [CanBeNull] BrowseNodeWithParent nodeWithParent = null)
        {
            // Generate list of strings
            List<string> names = new List<string>();
            // The path is counted, enumerated and re-taken per element, so it must be
            // re-enumerable.
            var nodePathCount = 0;
            var nodePathWithNullCount = nodePathWithNull.Count();

            foreach (var node in nodePathWithNull)
            {
                nodePathCount++;

                var isLastNode = (nodePathCount == nodePathWithNullCount);

                string nameItem;
                // A null element shows a fixed text, and the presentation is not asked.
                if (node == null)
                {
                    nameItem = browseNodesTexts.NullNodeDisplayNameInPathText;
                }
                else
                {
                    if (useTypeName)
                    {
                        var nodeType = node.GetType();
                        var serverTypeName = nodePresentation.GetTypeName(nodeType) ?? nodeType.ToString();
                        string displayName;
                        // Only the last element goes through the entry's own display name, which
                        // falls back to a temporary name.
                        if (isLastNode && nodeWithParent != null)
                        {
                            displayName = GetNodeDisplayName(browseNodesTexts, nodePresentation,
                                nodePathWithNull.Take(nodePathCount), BrowseNodesFormView.None, nodeWithParent);
                        }
                        else
                        {
                            displayName = nodePresentation.GetDisplayName(nodePathWithNull.Take(nodePathCount),
                                BrowseNodesFormViews.None) ?? node.ToString();
                        }
                        nameItem = string.Format(
                            CultureInfo.CurrentCulture, browseNodesTexts.NodeBrowseNameInPathTextFormat,
                            serverTypeName, displayName);
                    }
                    else
                    {
                        if (isLastNode && nodeWithParent != null)
                        {
                            nameItem = GetNodeDisplayName(browseNodesTexts, nodePresentation,
                                nodePathWithNull.Take(nodePathCount), BrowseNodesFormView.None, nodeWithParent);
                        }
                        else
                        {
                            nameItem = nodePresentation.GetDisplayName(nodePathWithNull.Take(nodePathCount),
                                BrowseNodesFormViews.None) ?? node.ToString();
                        }
                    }
                }
                names.Add(nameItem);
            }

            // Format it
            var stringBuilder = new StringBuilder();
            // The separator goes between items only, never before the first.
            var addSeparator = false;
            foreach (var nameItem in names)
            {
                if (addSeparator)
                    stringBuilder.AppendWithCheck(browseNodesTexts.NodeBrowseNameSeparatorInPathText);
                addSeparator = true;
                stringBuilder.AppendWithCheck(nameItem);
            }
            return stringBuilder.ToStringWithCheck();
        }

        [CanBeNull]
        public static Type GetNodeType([CanBeNull] object obj)
        {
            var nodeWithParent = GetNodeWithParent(obj);
            if (nodeWithParent != null)
            {
                return nodeWithParent.GetNodeType();
            }
            return null;
        }

        [CanBeNull]
        public static BrowseNodeWithParent GetNodeWithParent([CanBeNull] object obj)
        {
            return GetTag(obj) as BrowseNodeWithParent;
        }

        public static bool GetIsNodeSelectable([NotNull] IBrowseable browseable,
            [CanBeNull] object parentNode, [CanBeNull] object node,
            [CanBeNull] Predicate<object> selectableFilter)
        {
            // Without a filter nothing is selectable.
            if (selectableFilter == null)
                return false;
            if (node == null)
                return false;
            return browseable.IsSelectable(parentNode, node) && selectableFilter(node);
        }

        public static bool GetSelectable([NotNull] IBrowseable browseable, [CanBeNull] object obj,
            BrowseNodeKinds allowedKinds, [CanBeNull] Predicate<object> selectableFilter)
        {
            var nodeWithParent = GetNodeWithParent(obj);
            if (nodeWithParent != null)
            {
                // The result is cached until ResetSelectable; later changes to allowedKinds or the
                // filter are not seen. Commands and entries without an object return false without
                // caching.
                if (nodeWithParent.IsSelectable == null)
                {
                    if (nodeWithParent.IsCommand)
                        return false;

                    if (nodeWithParent.Node == null)
                        return false;

                    nodeWithParent.IsSelectable = ((nodeWithParent.Kinds & allowedKinds) != 0) &&
                        GetIsNodeSelectable(browseable,
                        nodeWithParent.Parent?.Node,
                            nodeWithParent.Node, selectableFilter);
                }
                return nodeWithParent.IsSelectable.Value;
            }
            return false;
        }

        [CanBeNull]
        public static object GetTag([CanBeNull] object obj)
        {
            // Tree and list items are unwrapped to their Tag; anything else is returned as it is.
            var treeNode = obj as TreeNode;
            if (treeNode != null)
                return treeNode.Tag;

            var listViewItem = obj as ListViewItem;
            if (listViewItem != null)
                return listViewItem.Tag;

            return obj;
        }

        /// <summary>
        /// Only kinds not already known are asked for. For example, with knownKinds Branch only
        /// IsLeaf is called.
        /// </summary>
        public static BrowseNodeKinds RetrieveKinds([NotNull] IBrowseable browseable, [CanBeNull] object parentNode,
                [CanBeNull] object node, BrowseNodeKinds knownKinds)
        {
            if (node == null)
                return BrowseNodeKinds.None;

            var tested = false;
            var kind = knownKinds;
            if ((knownKinds & BrowseNodeKinds.Branch) == 0 &&
                IsBranch(browseable, parentNode, node, ref tested))
            {
                kind |= BrowseNodeKinds.Branch;
            }
            if ((knownKinds & BrowseNodeKinds.Leaf) == 0 &&
                IsLeaf(browseable, parentNode, node, ref tested))
            {
                kind |= BrowseNodeKinds.Leaf;
            }
            return kind;
        }

        private static bool IsBranch([NotNull] IBrowseable browseable, [CanBeNull] object parentNode,
            [NotNull] object node, ref bool tested)
        {
            if (!tested)
                tested = true;
            return browseable.IsBranch(parentNode, node);
        }

        private static bool IsLeaf([NotNull] IBrowseable browseable, [CanBeNull] object parentNode,
            [NotNull] object node, ref bool tested)
        {
            if (!tested)
                tested = true;
            return browseable.IsLeaf(parentNode, node);
        }

        /// <summary>
        /// The root's own object is included only if it is non-null, so a root without an object
        /// yields paths that start at its children. A deeper entry without an object contributes
        /// NoValidNode. For example, root R, child A and a temporary grandchild give [R, A,
        /// NoValidNode]. Each call builds a new list from the root, so adding to it never affects
        /// other callers.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        private List<object> NodePathInternal
        {
            get
            {
                List<object> result;
                if (Parent != null)
                {
                    result = Parent.NodePathInternal;
                    result.Add(Node ?? NoValidNode);
                }
                else
                {
                    result = new List<object>();
                    if (Node != null)
                        result.Add(Node);
                }
                return result;
            }
        }
        #endregion
    }
}
