#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Browsing.Parts;

#endregion


namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Contract class for <see cref="IBrowsePresentation"/> interface.
    /// </summary>
    [ContractClassFor(typeof(IBrowsePresentation))]
    internal abstract partial class IBrowsePresentationContract : IBrowsePresentation
    {
        #region IBrowsePresentation methods implementation

        /// <summary>
        /// The contract applies to every implementation: the exception must not be null, and the
        /// returned text must not be null.
        /// </summary>
        public string GetExceptionText(Exception exception)
        {
            ContractUtils.RequiresNotNull(exception, nameof(exception));
            // The result is required to be non-null, so callers can show the text without a null
            // check.
            ContractUtils.EnsuresNotNullResult<string>();
            // Void (or any other unimportant) return value
            return default(string);
        }

        /// <summary>
        /// Implementations must always return an options object; null is a contract violation.
        /// </summary>
        public BrowseNodesPresentationOptions GetPresentationOptions()
        {
            ContractUtils.EnsuresNotNullResult<BrowseNodesPresentationOptions>();
            // Void (or any other unimportant) return value
            return default(BrowseNodesPresentationOptions);
        }

        /// <summary>
        /// The result must never be null; an implementation with no static columns returns an empty
        /// sequence.
        /// </summary>
        public IEnumerable<Guid> GetStaticColumns()
        {
            ContractUtils.EnsuresNotNullResult<IEnumerable<Guid>>();
            // Void (or any other unimportant) return value
            return default(IEnumerable<Guid>);
        }

        /// <summary>
        /// A non-null sequence is required for every view and image size; an empty sequence is the
        /// way to express no layout.
        /// </summary>
        public IEnumerable<System.Drawing.Rectangle> GetIconLayout(BrowseNodesFormViews view, BrowseImageSize imageSize)
        {
            ContractUtils.EnsuresNotNullResult<IEnumerable<System.Drawing.Rectangle>>();
            // Void (or any other unimportant) return value
            return default(IEnumerable<System.Drawing.Rectangle>);
        }

        #endregion
    }

}
