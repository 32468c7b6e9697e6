/*
 * Describes what a browse-nodes control exposes: the object it browses, optional presentation and
 * identification hooks, the current path, the selected, manually added and filtered node paths,
 * display and selection options, and the Oking validation event. A path is a sequence of node
 * objects, and a set of paths is a sequence of such sequences. Most members are hidden from
 * designer serialization, so designer-generated code never assigns them. Contract checks come from
 * IBrowseNodesControlContract.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Windows.Forms;
//---
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Browsing;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    [ContractClass(typeof(IBrowseNodesControlContract))]
    internal interface IBrowseNodesControl
    {
        #region Properties

        BrowseNodeKinds AllowedSelectedKinds { get; set; }

        /// <summary>
        /// Annotated as never null; a control cannot be configured without it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [NotNull]
        BriviNex.BaseLib.Browsing.IBrowseable Browseable { get; set; }

        /// <summary>
        /// Optional; null is allowed by the annotation, as for NodePresentation below.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        IBrowsePresentation BrowsePresentation { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        INodePresentation NodePresentation { get; set; }

        /// <summary>
        /// Never null; holds a single path as node objects.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        IEnumerable<object> CurrentPath { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        bool IsActive { get; }

        /// <summary>
        /// Never null; each inner sequence is one node path, and this nesting is why CA1006 is
        /// suppressed.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        IEnumerable<IEnumerable<object>> ManuallyAddedNodePaths { get; set; }

        /// <summary>
        /// BrowseNodesTextId has error texts for current, selected and filter paths that are
        /// shorter than this level.
        /// </summary>
        int MinimumLevel { get; set; }
        BrowseNodesFormMode Mode { get; set; }

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        bool MultiSelect { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        BriviNex.BaseLib.Browsing.INodeIdentification NodeIdentification { get; set; }

        /// <summary>
        /// An optional predicate over node objects; null means no predicate is set.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        System.Predicate<object> SelectableFilter { get; set; }

        /// <summary>
        /// Read-only and may be null; it is marked as not needing localization because it holds an
        /// identifier, not display text.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizationRequired(false)]
        [CanBeNull]
        string SelectedNodeId { get; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        BrowseNodesControlOptions Options { get; set; }

        BrowseNodesResetFormOptions ResetFormAfterShow { get; set; }

        /// <summary>
        /// Never null; it has the same path-of-paths shape as ManuallyAddedNodePaths.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        IEnumerable<IEnumerable<object>> SelectedNodePaths { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        BrowseNodesControlStatus Status { get; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        BrowseTerminalNodePlace TerminalNodePlace { get; set; }

        /// <summary>
        /// Never null; the setter lets callers replace the whole dictionary, which CA2227 would
        /// otherwise flag.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        Dictionary<object, object> BranchFilters { get; set; }

        /// <summary>
        /// Same shape and rules as BranchFilters, but kept separately for leaves.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        Dictionary<object, object> LeafFilters { get; set; }

        /// <summary>
        /// Hidden from both the property grid and designer serialization, so this View can only be
        /// set from code; the same holds for SelectedNodesListViewView.
        /// </summary>
        [Description("Indicates how nodes are displayed in the list view.")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        View NodesListViewView { get; set; }

        [Description("Indicates how nodes are displayed in the selected list view.")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        View SelectedNodesListViewView { get; set; }
        #endregion

        #region Events

        /// <summary>
        /// Its description says it is raised after OK is clicked, so handlers can validate the
        /// selected nodes before the form closes.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Oking")]
        [Description("Occurs after click on OK button. Allows validation selected nodes before the form is closed.")]
        event System.EventHandler<BrowseValidationEventArgs> Oking;
        #endregion
    }
}
