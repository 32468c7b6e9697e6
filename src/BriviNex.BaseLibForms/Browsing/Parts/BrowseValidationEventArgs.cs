using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;


namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    //// -------------- BrowseValidationEventArgs --------------

#pragma warning disable 1591

    // ReSharper disable once InconsistentNaming
    /// <summary>
    /// Represents the event arguments for a browsing validation event.
    /// </summary>
    /// <threadsafety static="true" instance="false" />
    // ReSharper disable once StyleCop.SA1639
    [ComVisible(false)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class BrowseValidationEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="selectedNodePaths">A collection of selected node paths (but usually only one).</param>
        public BrowseValidationEventArgs([NotNull] IEnumerable<IEnumerable<object>> selectedNodePaths)
        {
            // Fails at construction rather than leaving handlers a null collection to enumerate.
            Always.RequiresNotNull(selectedNodePaths, nameof(selectedNodePaths));

            // Stored without a copy, so an inner path enumerated lazily reflects the caller's
            // later changes.
            SelectedNodePaths = selectedNodePaths;
        }

        /// <summary>
        /// Gets the collection of selected node paths.
        /// </summary>
        [NotNull]
        public IEnumerable<IEnumerable<object>> SelectedNodePaths
        {
            get;
        }

        /// <summary>
        /// Empty invariant hook kept as a marker for tooling; it checks nothing at run time.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }

#pragma warning restore 1591
}
