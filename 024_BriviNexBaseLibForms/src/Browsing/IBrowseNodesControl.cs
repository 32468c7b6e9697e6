using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Defines the necessary members for BrowseNodesControl class.
    /// </summary>
    [ComVisible(false)]
    public interface IBrowseNodesControl
    {
        /// <summary>
        /// Indicates kinds of nodes that are selectable. Default value after initialization is <b>BrowseNodeKinds.All</b>.
        /// </summary>
        BrowseNodeKinds AllowedSelectedKinds
        {
            // Flags value; None leaves no node kind selectable.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets an object that access to server where the references points.
        /// </summary>
        [NotNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        IBrowseable Browseable
        {
            // Declared NotNull, so implementers should reject a null value.
            get;
            set;
        }

        /// <summary>
        /// Optional particular properties. Can be null if the object is not used.
        /// </summary>
        [CanBeNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        IBrowsePresentation BrowsePresentation
        {
            get;
            set;
        }

        /// <summary>
        /// Optional like BrowsePresentation; null means no per-node presentation.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        INodePresentation NodePresentation
        {
            get;
            set;
        }

        /// <summary>
        /// Sequence of object representing a path form current node to root node.
        /// </summary>
        [NotNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        IEnumerable<Object> CurrentPath
        {
            // Ordered from the current node back to the root, the reverse of the order used in
            // SelectedNodePaths.
            get;
            set;
        }

        /// <summary>
        /// Indicates whether the control is active or inactive.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        bool IsActive
        {
            // Read-only here; whether the control is active is set by the control itself.
            get;
        }

        /// <summary>
        /// Contains Final node path's enumerator, built from the CurrentPath and SelectedNodePaths.
        /// Contains full paths from root node to last selected or added node.
        /// It use for add nodes without browsing and for unselect that has been added manually.
        /// </summary>
        [NotNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        IEnumerable<IEnumerable<Object>> ManuallyAddedNodePaths
        {
            // Each inner sequence runs from the root to one node, so these nodes can be shown
            // without browsing the server.
            get;
            set;
        }

        /// <summary>
        /// It is lowest level where the default node can exist in the current path. Default value after initialization is 2.
        /// </summary>
        int MinimumLevel
        {
            // A current path or selected path shorter than this level is reported as an error, for
            // example ErrCurrentPathIsShorterThanMinimumLevelTextFormat.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value identifying operational mode of the browsing control.
        /// </summary>
        BrowseNodesFormMode Mode
        {
            get;
            set;
        }

        /// <summary>
        /// Indicates whether a minimal of one item must be present in the SelectedNodes list view. When false only one item to select is knowing.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        bool MultiSelect
        {
            // When false, at most one node is taken as the selection.
            get;
            set;
        }

        /// <summary>
        /// Provides an object that has the IBrowseNodesControl.NodeIdentification property type.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        INodeIdentification NodeIdentification
        {
            get;
            set;
        }

        /// <summary>
        /// Defines predicate, called during browsing for each added or selectable node. Used for context filtering.
        /// The predicate function returns true for node to be added or made selectable or false otherwise.
        /// </summary>
        [CanBeNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        Predicate<Object> SelectableFilter
        {
            // Null means no context filtering; a false result hides the node or makes it not
            // selectable.
            get;
            set;
        }

        /// <summary>
        /// Node identifier selected by user during browsing. Use it in the IBrowseNodesControl.Oking events to get
        /// final selection by clicking OK button.
        /// </summary>
        [LocalizationRequired(false)]
        [CanBeNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        string SelectedNodeId
        {
            // Has no setter; it is meant to be read in an Oking handler once the user clicks OK.
            get;
        }

        /// <summary>
        /// Defines options for control initialization.
        /// </summary>
        [NotNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        BrowseNodesControlOptions Options
        {
            get;
            // Declared NotNull; implementers should not accept null.
            set;
        }

        /// <summary>
        /// Gets or sets options for resetting control then he becomes visible.
        /// </summary>
        BrowseNodesResetFormOptions ResetFormAfterShow
        {
            get;
            // Flags value; a typical value is BrowseNodesResetFormOptions.ResetDefault, while None
            // performs no reset step.
            set;
        }

        /// <summary>
        /// Gets or sets array of selected paths. A correct, but empty array must be set instead of null reference.
        /// Each path is in one array of value Object. Each object is part of the path. Paths are from root node
        /// (first Object in array) to a selected node. Each path must be same long. The length must be at least this
        /// minimum. This defined the minimum level for browsing. To access the minimum properties use MinimumLevel.
        /// </summary>
        [NotNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        IEnumerable<IEnumerable<Object>> SelectedNodePaths
        {
            // Set an empty sequence, never null; every path must have the same length, at least
            // MinimumLevel.
            get;
            set;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        BrowseNodesControlStatus Status
        {
            // Flags value, so several tasks can be reported at once; None means no task is
            // running.
            get;
        }

        /// <summary>
        /// Gets or sets the place for the terminal node where the node must be placed
        /// if path to this node is set using the IBrowseNodesControl.SelectedNodePaths and this node is selectable or
        /// the leaves view must be visible.
        /// Terminal nodes can be displayed in the tree view or in the leaves list view.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        BrowseTerminalNodePlace TerminalNodePlace
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Dictionary of filters for branches when form is visible. Others sets apply after next showing.
        /// By default allows value where key is equal to null Node. Name value of null Node can shown in summary, browse detail and form's information panel.
        /// </summary>
        [NotNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        Dictionary<Object, Object> BranchFilters
        {
            get;
            // Changes apply at once only while the form is visible; otherwise they wait for the
            // next showing. A null-node key is permitted.
            set;
        }

        /// <summary>
        /// Dictionary of filters for leaves.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [NotNull]
        Dictionary<Object, Object> LeafFilters
        {
            get;
            // Declared NotNull; assign an empty dictionary rather than null.
            set;
        }

        /// <summary>
        /// Hidden from the property grid and from designer serialization, so it is set only in
        /// code.
        /// </summary>
        [Description("Indicates how nodes are displayed in the list view.")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        View NodesListViewView
        {
            get;
            set;
        }

        [Description("Indicates how nodes are displayed in the selected list view.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        View SelectedNodesListViewView
        {
            get;
            // Declared NotNull; a control without a matching view reports
            // ErrNoControlForSelectedNodes.
            set;
        }

        /// <summary>
        /// Occurs after click on OK button. Allows validation selected nodes before the form is closed.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Oking")]
        [Description("Occurs after click on OK button. Allows validation selected nodes before the form is closed.")]
        event EventHandler<BrowseValidationEventArgs> Oking;
    }
}
