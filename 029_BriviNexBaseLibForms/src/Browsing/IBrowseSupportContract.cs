/*
 * Declares the Code Contracts for IBrowseSupport. Every implementation must return non-null values
 * from CurrentPath, SelectedNodePaths and the four Create methods, and SelectableFilter requires a
 * non-null node. The member bodies only carry these contracts, and their returned defaults are
 * never used. Members declared abstract here carry no contract. The class also implements
 * IDisposable, with Dispose left abstract.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Browsing
{
    [ContractClassFor(typeof(IBrowseSupport))]
    internal abstract class IBrowseSupportContract : IBrowseSupport, IDisposable
    {
        #region Implementation of Interface IBrowseSupport

        public IEnumerable<object> CurrentPath
        {
            get
            {
                // Postcondition: every implementation of CurrentPath must return a non-null
                // sequence.
                ContractUtils.EnsuresNotNullResult<IEnumerable<object>>();
                return default(IEnumerable<object>);
            }
        }

        public abstract bool MultiSelect { get; }

        public IEnumerable<IEnumerable<object>> SelectedNodePaths
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<IEnumerable<IEnumerable<object>>>();
                return default(IEnumerable<IEnumerable<object>>);
            }
        }

        public abstract BrowseTerminalNodePlace TerminalNodePlace { get; }

        public IBrowseable CreateBrowseable()
        {
            ContractUtils.EnsuresNotNullResult<IBrowseable>();
            return default(IBrowseable);
        }

        public IBrowsePresentation CreateBrowsePresentation()
        {
            ContractUtils.EnsuresNotNullResult<IBrowsePresentation>();
            return default(IBrowsePresentation);
        }

        public BrowseNodesControlOptions CreateControlOptions()
        {
            ContractUtils.EnsuresNotNullResult<BrowseNodesControlOptions>();
            return default(BrowseNodesControlOptions);
        }

        public INodePresentation CreateNodePresentation()
        {
            ContractUtils.EnsuresNotNullResult<INodePresentation>();
            return default(INodePresentation);
        }

        public bool SelectableFilter(object node)
        {
            // Precondition: callers must pass a non-null node. The returned value has no contract.
            ContractUtils.RequiresNotNull(node, nameof(node));
            return default(bool);
        }

        public abstract void Dispose();

        #endregion
    }
}
