/*
 * Carries raw node paths, possibly holding nulls, unchecked; the base gets an empty list, so
 * Length is zero and Any() is false, while ToExternal returns the raw sequences unchanged.
 */
using System.Collections.Generic;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    internal class BrowseNodePathsNoValidated : BrowseNodePaths
    {
        public BrowseNodePathsNoValidated([NotNull] IEnumerable<IEnumerable<object?>> nodePathsWithNull)
            : base(new List<BrowseNodePath>(0))
        {
            NodePathsWithNull = nodePathsWithNull;
        }

        [NotNull]
        public IEnumerable<IEnumerable<object?>> NodePathsWithNull { get; }

        /// <summary>
        /// Makes EqualsWithEqualsNodePath return false against any other instance.
        /// </summary>
        public override bool IsValidated => false;

        #region Converting To External
        public override IEnumerable<IEnumerable<object?>> ToExternal()
        {
            return NodePathsWithNull;
        }
        #endregion
    }
}
