using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.ComponentModel;

using JetBrains.Annotations;

using BriviNex.BaseLib.Browsing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Interface to be implemented by controls that serve as hosts for <see cref="BrowseNodesControl"/>.
    /// </summary>
    [ComVisible(false)]
    [ContractClass(typeof(IBrowseNodesControlContract))]
    public interface IBrowseNodesControl
    {
        #region Events

        /// <summary>
        /// Occurs after click on OK button. Allows validation selected nodes before the form is closed.
        /// </summary>
        [Description("Occurs after click on OK button. Allows validation selected nodes before the form is closed.")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Oking")]
        event EventHandler<BrowseValidationEventArgs> Oking;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the kinds of nodes that can be selected.
        /// </summary>
        BrowseNodeKinds AllowedSelectedKinds { get; set; }

        /// <summary>
        /// Gets or sets the object implementing the browsing protocol.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        IBrowseable Browseable { get; set; }

        /// <summary>
        /// Gets or sets the object controlling appearance and behavior of the browse panel, or <c>null</c> if not present.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        IBrowsePresentation BrowsePresentation { get; set; }

        /// <summary>
        /// Gets or sets the object controlling appearance and behavior of the nodes in a browsed address space.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        INodePresentation NodePresentation { get; set; }

        /// <summary>
        /// Gets or sets the path that is the current one in the tree view.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        IEnumerable<object> CurrentPath { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is active.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is active; otherwise, <c>false</c>.
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        bool IsActive { get; }

        /// <summary>
        /// Gets or sets the manually added node paths.
        /// A manual added node path is added exactly in the specified form.
        /// Types are not verified.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        IEnumerable<IEnumerable<object>> ManuallyAddedNodePaths { get; set; }

        /// <summary>
        /// Gets or sets the minimum level of a node in a node path to be considered valid.
        /// </summary>
        /// <value>
        /// The level of a node, must be 0 or greater.
        /// </value>
        int MinimumLevel { get; set; }

        /// <summary>
        /// Gets or sets the mode of the form.
        /// </summary>
        BrowseNodesFormMode Mode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether it is possible to select more than one node.
        /// </summary>
        /// <remarks>
        /// When more than one node can be selected,
        /// the values will appear in selected tab (list view).
        /// </remarks>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        bool MultiSelect { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="BrowseLib.NodeIdentification"/> object that is used to identify nodes
        /// and compare them.
        /// </summary>
        /// <value>
        /// The comparer.
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        INodeIdentification NodeIdentification { get; set; }

        /// <summary>
        /// Gets or sets the filter determining whether a node can be marked as selected.
        /// </summary>
        /// <value>
        /// The filter, or <see langword="null"/> to use the default filter (results in returning <see langword="true"/>).
        /// </value>
        /// <remarks>
        /// The <c>SelectableFilter</c> is used only to determine if a node can be marked as selected
        /// (can be added to the selected panel)
        /// and not to determine whether a node will be added from the user-provided initial
        /// or manually added node lists.
        /// In addition, the selectable filter is also used on the nodes of the paths from the initial and manually added node lists.
        /// That means, when these node paths are added via code
        /// (rather than being part of the initial selected nodes or manually added node paths),
        /// the SelectableFilter will have to accept them.
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        Predicate<object> SelectableFilter { get; set; }

        /// <summary>
        /// Gets the id of the node.
        ///  If the id is the Tag, the id must be a scalar value (type for which IsScalar is true).
        /// May return <see langword="null"/> if no node is selected.
        /// </summary>
        /// <value>
        /// The id of the node.
        ///  The Id must not be <see langword="null"/> if the SelectedNode is not <see langword="null"/> (for branches and leaves).
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizationRequired(false)]
        [CanBeNull]
        string SelectedNodeId { get; }

        /// <summary>
        /// Gets or sets the various options.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        BrowseNodesControlOptions Options { get; set; }

        /// <summary>
        /// Gets or sets what is resetted when form shows.
        /// </summary>
        BrowseNodesResetFormOptions ResetFormAfterShow { get; set; }

        /// <summary>
        /// Gets or sets the selected node paths - user selection initial result (if not null).
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        IEnumerable<IEnumerable<object>> SelectedNodePaths { get; set; }

        /// <summary>
        /// Gets status of the form.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        BrowseNodesControlStatus Status { get; }

        /// <summary>
        /// Gets or sets a value indicating where the associated list should be used.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        BrowseTerminalNodePlace TerminalNodePlace { get; set; }

        #endregion

        #region Filters

        /// <summary>
        /// Gets or sets the filters used for node branches. The key is a <see cref="Type"/>.
        /// Each item from the dictionary represents one filter definition.
        /// If there is <b>no filter</b> associated with the <b>specific type</b>,
        /// there is no possibility to show and operate with node branhces within tree view
        /// (synonymous to FilterUnsupported).
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        Dictionary<object, object> BranchFilters { get; set; }

        /// <summary>
        /// Gets or sets the filters used for node leaves. The key is a <see cref="Type"/>.
        /// Each item from the dictionary represents one filter definition.
        /// If there is <b>no filter</b> associated with the <b>specific type</b>,
        /// there is no possibility to operate with with node leaves (synonymous to FilterUnsupported).
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        Dictionary<object, object> LeafFilters { get; set; }

        #endregion

        /// <summary>
        /// Gets or sets the view for list view of nodes.
        /// </summary>
        /// <value>
        /// The list view view.
        /// </value>
        [Description("Indicates how nodes are displayed in the list view.")]
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        View NodesListViewView { get; set; }

        /// <summary>
        /// Gets or sets the view for list view of selected nodes.
        /// </summary>
        /// <value>
        /// The selected list view view.
        /// </value>
        [Description("Indicates how nodes are displayed in the selected list view.")]
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        View SelectedNodesListViewView { get; set; }

    }
}
