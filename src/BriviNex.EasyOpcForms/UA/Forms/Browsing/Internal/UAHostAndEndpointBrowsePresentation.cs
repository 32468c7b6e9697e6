/*
 * Specializes the shared host-and-endpoint browse presentation for OPC UA by giving it a resource
 * string as its fallback title; everything else is inherited.
 */
namespace BriviNex.EasyOpc.UA.Forms.Browsing.Internal
{
    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Forms.Browsing.Specialized.Internal;
    using BriviNex.BaseLib.Testing;
    using BriviNex.EasyOpc.UA.Browsing;
    using BriviNex.EasyOpc.UA.Browsing.Internal;

    [GeneratedTestCategory("OpcUA")]
    internal class UAHostAndEndpointBrowsePresentation :
        HostAndEndpointBrowsePresentation
    {
        public UAHostAndEndpointBrowsePresentation()
        {
        }


        #region Implementation of BrowsePresentationBase

        /// <summary>
        /// The base presentation reads this; it returns the same resource string on every read.
        /// </summary>
        protected override string FallbackTitle
        {
            get { return Resource1.UAHostAndEndpointDialog_Title; }
        }

        #endregion
    }
}
