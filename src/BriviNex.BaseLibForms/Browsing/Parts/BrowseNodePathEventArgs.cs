using System.Collections.Generic;
using System.ComponentModel;
using JetBrains.Annotations;


// ReSharper disable ArgumentsStyleOther
// ReSharper disable ArgumentsStyleNamedExpression


namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    //// -------------- BrowseNodePathEventArgs --------------

#pragma warning disable 1591

    // ReSharper disable once InconsistentNaming
    // ReSharper disable once StyleCop.SA1639
    /*lint -e{1733} "Unannotated Equals(Object)" */
    /*lint -e{1739} "No public OverrideCompare in ~~BrowseNodePathEventArgs~~ for one of its fields" */
    [TypeConverter(typeof(ExpandableObjectConverter))]
    internal class BrowseNodePathEventArgs : System.EventArgs // Does not inherit BaseNotifyEventArgs to avoid inheriting TypeConverter
    {
        /// <summary>
        /// Stored without a null check or copy, so the NotNull contract rests on the caller.
        /// </summary>
        [NotNull]
        public IEnumerable<object> NodePath
        {
            get;
        }

        /// <summary>
        /// Event data carrying one node path, in the same object sequence form as the current path.
        /// </summary>
        public BrowseNodePathEventArgs([NotNull] IEnumerable<object> nodePath)
        {
            NodePath = nodePath;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }

#pragma warning restore 1591
}
