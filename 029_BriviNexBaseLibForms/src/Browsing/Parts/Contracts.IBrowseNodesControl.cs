/*
 * Declares Code Contracts conditions for IBrowseNodesControl; the ContractClassFor attribute ties
 * this class to the interface, so the rewriter applies its checks to every implementation. Only
 * Browseable and Options carry conditions: their getters promise a non-null result and their
 * setters reject null. Every other member is abstract and adds nothing. The getters return default
 * only so the code compiles; the value checked at run time comes from the implementing class.
 */
using System;
using System.Diagnostics.Contracts;
using System.Windows.Forms;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
	[ContractClassFor(typeof(IBrowseNodesControl))]
	internal abstract class IBrowseNodesControlContract : IBrowseNodesControl
	{
		public abstract BrowseNodeKinds AllowedSelectedKinds { get; set; }

		public IBrowseable Browseable
		{
			get
            {
                // This postcondition applies to the implementer's return value, not to the default
                // returned on the next line.
                ContractUtils.EnsuresNotNullResult<IBrowseable>();
                return default;
            }
			set
			{
				// Any implementation's Browseable setter fails on null before its own body runs.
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

		public BrowseNodesControlOptions Options
		{
			get
			{
                // Callers may read Options without a null check, because every implementation must
                // return an object.
                ContractUtils.EnsuresNotNullResult<BrowseNodesControlOptions>();
                return default;
			}

            set { ContractUtils.RequiresNotNull(value, "value"); }
		}

		public abstract BrowseNodesResetFormOptions ResetFormAfterShow { get; set; }

		public abstract BrowseNodesControlStatus Status { get; }

        public abstract BrowseTerminalNodePlace TerminalNodePlace { get; set; }

		public abstract View NodesListViewView { get; set; }

		public abstract View SelectedNodesListViewView { get; set; }

		/// <summary>
		/// The event is declared only to satisfy the interface and carries no condition.
		/// </summary>
		public event EventHandler<BrowseValidationEventArgs> Oking;
	}
}
