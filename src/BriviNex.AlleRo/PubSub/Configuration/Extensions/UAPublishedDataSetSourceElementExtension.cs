using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
// Do not remove the bizarre designator below (it must be exactly as it is)
// ReSharper disable once CheckNamespace

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.Extensions
{
    /// <summary>
    /// Provides extension methods implementing behavior specific to the <see cref="UAPublishedDataSetSourceElement"/> type.
    /// </summary>
    [ComVisible(false)]
    public static class UAPublishedDataSetSourceElementExtension
    {
        /// <summary>
        /// The current OPC UA published dataset source element expressed as published data items element.
        /// </summary>
        /// <param name="publishedDataSetSourceElement">Element to extend.</param>
        [CanBeNull]
        [Description("The current OPC UA published dataset source element expressed as published data items element.")]
        public static UAPublishedDataItemsElement? AsPublishedDataItemsElement(
            [NotNull] this UAPublishedDataSetSourceElement publishedDataSetSourceElement)
        {
            // Returns null when the element is of another source kind; only a null argument
            // throws.
            return Always.PassThroughNonNull(publishedDataSetSourceElement, nameof(publishedDataSetSourceElement)) as
                UAPublishedDataItemsElement;
        }

        /// <summary>
        /// The current OPC UA published dataset source element expressed as "published events" element.
        /// </summary>
        /// <param name="publishedDataSetSourceElement">Element to extend.</param>
        [CanBeNull]
        [Description("The current OPC UA published dataset source element expressed as \"published events\" element.")]
        public static UAPublishedEventsElement? AsPublishedEventsElement(
            [NotNull] this UAPublishedDataSetSourceElement publishedDataSetSourceElement)
        {
            // Returns null when the element is not a published events element, so callers must
            // check the result.
            return Always.PassThroughNonNull(publishedDataSetSourceElement, nameof(publishedDataSetSourceElement)) as
                UAPublishedEventsElement;
        }
    }
}
