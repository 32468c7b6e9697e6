/*
 * Carries a path of node objects as event data. The constructor rejects a null path and stores it,
 * and since NodePath has a private setter, the invariant that it stays non-null holds for the
 * object's life. The ExpandableObjectConverter attribute lets a property grid expand the arguments
 * to show NodePath.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    #region Type-specific definitions

    [SuppressMessage("BriviNex.VSI", "CX5213:ExpandableObjectConverterImpliesDesignable")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class BrowseNodePathEventArgs : EventArgs
    {
        #region Construction and Destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseNodePathEventArgs"/> class.
        /// </summary>
        /// <param name="nodePath"></param>
        public BrowseNodePathEventArgs([JetBrains.Annotations.NotNull] IEnumerable<object> nodePath)
        {
            // Contract
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(nodePath, nameof(nodePath));
            // The sequence is stored as given, not copied, so later changes to the caller's
            // collection show through NodePath.
            this.NodePath = nodePath;
        }
        #endregion

        #region Public Properties
        [JetBrains.Annotations.NotNull]
        public IEnumerable<object> NodePath { get; private set;}
        #endregion

        #region Invariants

        [ContractInvariantMethod]
        [JetBrains.Annotations.UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(this.NodePath != null);
        }

        #endregion
    }

    #endregion
}
