/*
 * A list view sub-item whose text is computed on demand and cached. The description source builds
 * the text for one node and column, optionally including the parent node path. The cached text
 * stays until InvalidateContent clears the valid flag. ValidateContent recomputes only while the
 * flag is clear. ToString calls it first, so reading the item as a string never shows stale text.
 */
using System;
using System.Diagnostics.Contracts;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    internal class BrowseListViewSubItem : ListViewItem.ListViewSubItem, IBrowseContent
    {
        #region Construction

        public BrowseListViewSubItem([NotNull] BrowseTypeDescriptions browseTypeDescriptions,
            [NotNull] BrowseNodeWithParent nodeWithParent, Guid columnGuid, bool showParentNodePath)
        {
            ContractUtils.RequiresNotNull(browseTypeDescriptions, "browseTypeDescriptions");
            ContractUtils.RequiresNotNull(nodeWithParent, "nodeWithParent");

            _browseTypeDescriptions = browseTypeDescriptions;
            _nodeWithParent = nodeWithParent;
            _showParentNodePath = showParentNodePath;
            this._columnGuid = columnGuid;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// This always returns true. The result reports that the text is current after the call,
        /// not whether it changed.
        /// </summary>
        public bool ValidateContent()
        {
            if (_isValid)
                return true;

            // Text is overwritten only on this path, so a stale value persists until a validate
            // after an invalidate.
            Text = _browseTypeDescriptions.GetContent(_nodeWithParent, this._columnGuid, this._showParentNodePath);
            _isValid = true;
            return true;
        }

        public void InvalidateContent()
        {
            _isValid = false;
        }

        #endregion

        public override string ToString()
        {
            // A stale Text is refreshed before the base formatting reads it.
            ValidateContent();
            return base.ToString();
        }

        #region Private Fields

        [NotNull]
        private readonly BrowseTypeDescriptions _browseTypeDescriptions;

        [NotNull]
        private readonly BrowseNodeWithParent _nodeWithParent;
        /// <summary>
        /// It starts false, so the first ValidateContent always computes the text.
        /// </summary>
        private bool _isValid;
        private readonly Guid _columnGuid;
        private readonly bool _showParentNodePath;

        #endregion

        #region Object Invariant

        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_browseTypeDescriptions != null);
            Contract.Invariant(_nodeWithParent != null);
        }

        #endregion
    }
}
