using System.ComponentModel;
using JetBrains.Annotations;


// ReSharper disable ArgumentsStyleOther
// ReSharper disable ArgumentsStyleNamedExpression


namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    //// -------------- BrowseNodeViewEventArgs --------------

#pragma warning disable 1591

    // ReSharper disable once InconsistentNaming
    // ReSharper disable once StyleCop.SA1639
    /*lint -e{1733} "Unannotated Equals(Object)" */
    /*lint -e{1739} "No public OverrideCompare in ~~BrowseNodeViewEventArgs~~ for one of its fields" */
    [TypeConverter(typeof(ExpandableObjectConverter))]
    internal class BrowseNodeViewEventArgs : System.EventArgs // Does not inherit BaseNotifyEventArgs to avoid inheriting TypeConverter
    {
        /// <summary>
        /// Kind of change reported for the node view; BeginUpdate and EndUpdate bracket a batch of
        /// changes.
        /// </summary>
        public enum BrowseNodeEvent
        {
            AddedNode,

            BeginUpdate,

            EndUpdate,

            RemovedNode,

            FocusedNodeChanged,

            OrderChanged,
        }

        /// <summary>
        /// Null whenever the event was raised through the constructor without a node, for example
        /// BeginUpdate, so handlers must check it.
        /// </summary>
        [CanBeNull]
        public IBrowseNode BrowseNode
        {
            get;
        }

        public BrowseNodeEvent Event
        {
            get;
        }

        public BrowseNodeViewEventArgs(BrowseNodeEvent browseNodeEvent)
        {
            BrowseNode = null;
            Event = browseNodeEvent;
        }

        /// <summary>
        /// Use this overload for node-specific events such as AddedNode, RemovedNode or
        /// FocusedNodeChanged.
        /// </summary>
        public BrowseNodeViewEventArgs(BrowseNodeEvent browseNodeEvent, [NotNull] IBrowseNode browseNode)
        {
            BrowseNode = browseNode;
            Event = browseNodeEvent;
        }
    }

#pragma warning restore 1591
}
