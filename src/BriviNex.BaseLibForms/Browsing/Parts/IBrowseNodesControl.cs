/*
 * Declares the settings and state of a control for browsing a node hierarchy. The required data
 * source is Browseable, with optional presentation and identification hooks beside it. Branch and
 * leaf filter dictionaries, and selection rules such as AllowedSelectedKinds, MultiSelect,
 * MinimumLevel and SelectableFilter, shape what can be picked. Node paths record the current
 * position, the selected nodes and the manually added nodes. IsActive, SelectedNodeId and Status
 * have only getters, so callers can read them but never set them. AllowedSelectedKinds,
 * MinimumLevel, Mode, MultiSelect and ResetFormAfterShow are the only members without
 * DesignerSerializationVisibility.Hidden, so they are the only ones the Windows Forms designer can
 * write into generated code; everything else must be set at run time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Microsoft.Win32;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.Browsing.Specialized;
using BriviNex.BaseLib.Browsing;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    internal interface IBrowseNodesControl
    {
        BrowseNodeKinds AllowedSelectedKinds { get; set; }
        /// <summary>
        /// Keys and values are plain objects. The annotations forbid both a null dictionary and
        /// null entries, so empty it rather than assigning null; LeafFilters below follows the same
        /// rule.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        [ElementsNotNull]
        Dictionary<object, object> BranchFilters { get; set; }
        /// <summary>
        /// Browseable is the one required source here; BrowsePresentation, NodeIdentification and
        /// NodePresentation may all be null.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        IBrowseable Browseable { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        IBrowsePresentation BrowsePresentation { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull, ItemNotNull]
        IEnumerable<object> CurrentPath { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        bool IsActive { get; }
        /// <summary>
        /// Each inner sequence is one whole path, so this holds several paths rather than several
        /// nodes; SelectedNodePaths has the same shape and the same non-null rule at both levels.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull, ItemNotNull]
        IEnumerable<IEnumerable<object>> ManuallyAddedNodePaths { get; set; }
        int MinimumLevel { get; set; }
        BrowseNodesFormMode Mode { get; set; }
        bool MultiSelect { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        [ElementsNotNull]
        Dictionary<object, object> LeafFilters { get; set; }
        /// <summary>
        /// Browsable(false) keeps this out of the property grid as well as out of
        /// designer-generated code; SelectedNodesListViewView is marked the same way.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Indicates how nodes are displayed in the list view.")]
        View NodesListViewView { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        INodeIdentification NodeIdentification { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        INodePresentation NodePresentation { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        BrowseNodesControlOptions Options { get; set; }
        BrowseNodesResetFormOptions ResetFormAfterShow { get; set; }
        /// <summary>
        /// The predicate receives the raw node object, and CanBeNull means implementers must also
        /// handle the case where none is set.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        Predicate<object> SelectableFilter { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull, LocalizationRequired(false)]
        string SelectedNodeId { get; }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Indicates how nodes are displayed in the selected list view.")]
        View SelectedNodesListViewView { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull, ItemNotNull]
        IEnumerable<IEnumerable<object>> SelectedNodePaths { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        BrowseNodesControlStatus Status { get; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        BrowseTerminalNodePlace TerminalNodePlace { get; set; }
        [Description("Occurs after click on OK button. Allows validation selected nodes before the form is closed.")]
        event EventHandler<BrowseValidationEventArgs> Oking;
    }
}
