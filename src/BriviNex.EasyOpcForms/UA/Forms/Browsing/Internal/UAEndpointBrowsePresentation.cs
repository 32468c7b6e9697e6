/*
 * Extends the shared endpoint browse presentation for OPC UA with its own dialog title and an
 * information text that shows the discovery host. Callers set DiscoveryHost before the form asks
 * for text. Until then it holds the empty string from the constructor, and every other text id
 * goes to the base class.
 */
namespace BriviNex.EasyOpc.UA.Forms.Browsing.Internal
{
    using System;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Forms.Browsing.Parts;
    using BriviNex.BaseLib.Forms.Browsing.Specialized.Internal;
    using BriviNex.BaseLib.Forms.Common;
    using BriviNex.BaseLib.Testing;
    using BriviNex.EasyOpc.UA.Browsing.Internal;

    [GeneratedTestCategory("OpcUA")]
    internal class UAEndpointBrowsePresentation : EndpointBrowsePresentation
    {
        public UAEndpointBrowsePresentation()
        {
            // The host starts as an empty string rather than null, so the information text can be
            // built before any host is set.
            this._discoveryHost = "";
        }


        #region Properties

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string DiscoveryHost
        {
            get { return _discoveryHost; }
            set { _discoveryHost = value; }
        }

        /// <summary>
        /// Hidden from debugger variable windows, so only the DiscoveryHost property appears there.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull] private string _discoveryHost;

        #endregion


        public override string GetText(BrowseNodesTextId id)
        {
            switch (id)
            {
                case BrowseNodesTextId.Title:
                    return Resource1.UAEndpointDialog_Title;

                case BrowseNodesTextId.FormInformationText:
                {
                    using (var richTextBuilder = new RichTextBuilder())
                    {
                        // The information text is one labelled line: the discovery-host label in
                        // label style, then the host in data style followed by a line break; an
                        // empty host leaves just the label.
                        richTextBuilder
                            .AppendLabel(PresentationScheme.LabelStyle, Resource1.UAEndpointBrowsePresentation_DiscoveryHostLabel).SetStyle(
                                PresentationScheme.DataStyle).AppendTextLine(DiscoveryHost);

                        return richTextBuilder.ToString();
                    }
                }

                default:
                    // Everything except the title and the information text, label formats
                    // included, comes from the base endpoint presentation.
                    return base.GetText(id);
            }
        }

        /// <summary>
        /// Records the object state invariant requirements.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Debug.Assert(DiscoveryHost != null, nameof(DiscoveryHost));
        }
    }
}
