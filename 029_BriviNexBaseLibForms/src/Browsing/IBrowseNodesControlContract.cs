/*
 * Code Contracts class for IBrowseNodesControl. Members left abstract carry no conditions; only
 * Browseable and Options state any, promising a non-null value from the getter and requiring a
 * non-null value in the setter. The class is abstract and not meant to be instantiated, so its
 * bodies serve only as contract declarations.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Windows.Forms;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Presenting;
using BriviNex.BaseLib.Threading;

namespace BriviNex.BaseLib.Forms.Browsing
{
    [ContractClassFor(typeof(IBrowseNodesControl))]
    internal abstract class IBrowseNodesControlContract : IBrowseNodesControl
    {
        public abstract BrowseNodeKinds AllowedSelectedKinds { get; set; }

        public IBrowseable Browseable
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<IBrowseable>();
                // The default return only lets the getter compile; the ensures call above is what
                // states the non-null result.
                return default(IBrowseable);
            }
            set
            {
                // Assigning null to Browseable breaks this precondition.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public abstract IBrowsePresentation BrowsePresentation { get; set; }

        public abstract INodePresentation NodePresentation { get; set; }

        public abstract bool IsActive { get; }

        public abstract int MinimumLevel { get; set; }

        public abstract BrowseNodesFormMode Mode { get; set; }

        public abstract bool MultiSelect { get; set; }

        public abstract INodeIdentification NodeIdentification { get; set; }

        public abstract Predicate<object> SelectableFilter { get; set; }

        public abstract string SelectedNodeId { get; }

        /// <summary>
        /// Same pattern as Browseable: a non-null result on get and a non-null value required on
        /// set.
        /// </summary>
        public BrowseNodesControlOptions Options
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<BrowseNodesControlOptions>();
                return default(BrowseNodesControlOptions);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public abstract BrowseNodesResetFormOptions ResetFormAfterShow { get; set; }

        public abstract BrowseNodesControlStatus Status { get; }

        public abstract BrowseTerminalNodePlace TerminalNodePlace { get; set; }

        public abstract System.Windows.Forms.View NodesListViewView { get; set; }

        public abstract System.Windows.Forms.View SelectedNodesListViewView { get; set; }

        /// <summary>
        /// Declared only to satisfy the interface; it adds no contract.
        /// </summary>
        public event EventHandler<BrowseValidationEventArgs> Oking;
    }
}
