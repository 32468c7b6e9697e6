/*
 * A list-view subitem that computes its text lazily from a browse node and a column id through
 * BrowseTypeDescriptions.GetContent, and caches it until InvalidateContent clears the cache flag.
 * ValidateContent fills Text only when that flag is false, and ToString calls it first, so reading
 * the subitem as a string yields current text.
 */
using System;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts.ForeignGuard;

namespace BriviNex.BaseLib.Forms.Browsing
{
    class BrowseListViewSubItem: System.Windows.Forms.ListViewItem.ListViewSubItem, IBrowseContent
    {
        [NotNull]
        private readonly BrowseTypeDescriptions _browseTypeDescriptions;
        [NotNull]
        private readonly BrowseNodeWithParent _nodeWithParent;
        private readonly Guid _columnGuid;
        private readonly bool _showParentNodePath;

        /// <summary>
        /// False after construction, so the first ValidateContent always computes Text;
        /// InvalidateContent resets it so that the next call recomputes.
        /// </summary>
        private bool _isValid;

        public BrowseListViewSubItem([NotNull] BrowseTypeDescriptions browseTypeDescriptions,
            [NotNull] BrowseNodeWithParent nodeWithParent, Guid columnGuid, bool showParentNodePath)
        {
            #region Contract
            ContractUtils.RequiresNotNull(browseTypeDescriptions, "browseTypeDescriptions");
            ContractUtils.RequiresNotNull(nodeWithParent, "nodeWithParent");
            #endregion // Contract

            _browseTypeDescriptions = browseTypeDescriptions;
            _nodeWithParent = nodeWithParent;
            _columnGuid = columnGuid;
            _showParentNodePath = showParentNodePath;
        }

        public bool ValidateContent()
        {
            if (_isValid)
                return true;

            // The node, column guid and parent-path flag given to the constructor are passed
            // unchanged, and the result replaces Text.
            Text = _browseTypeDescriptions.GetContent(_nodeWithParent, _columnGuid, _showParentNodePath);
            _isValid = true;
            // Always returns true; this method never reports failure.
            return true;
        }

        public void InvalidateContent()
        {
            _isValid = false;
        }

        public override string ToString()
        {
            // Brings Text up to date before the base formatting reads it.
            ValidateContent();
            return base.ToString();
        }

        #region Invariant and Contract-supporting Methods

        // ReSharper disable UnusedMember.Local
        [ContractInvariantMethod, UsedImplicitly]
        void ObjectInvariant()
        {
            Contract.Invariant(_browseTypeDescriptions != null);
            Contract.Invariant(_nodeWithParent != null);
        }
        // ReSharper restore UnusedMember.Local

        #endregion // Invariant and Contract-supporting Methods
    }
}
