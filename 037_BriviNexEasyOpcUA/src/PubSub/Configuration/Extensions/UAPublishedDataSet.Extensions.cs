using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.Extensions
{
#pragma warning disable

    #region Extension methods for UAPublishedDataSetSourceElement

    /// <summary>
    /// Conversions only cast; a source element of another derived type yields null rather than an
    /// exception, so callers must check the result.
    /// </summary>
    [ComVisible(false)]
    public static class UAPublishedDataSetSourceElementExtension
    {


        /////////////////////////////////////////////////////////////////////////////
        ///<summary>The current OPC UA published dataset source element expressed as published data items element.</summary>
        ///<returns>
        ///The <see cref="UAPublishedDataSetSourceElement"/> object or a derived class, as result of a successful conversion as applicable; or null.
        ///</returns>
        [CanBeNull]
        [Description("The current OPC UA published dataset source element expressed as published data items element.")]
        public static UAPublishedDataItemsElement AsPublishedDataItemsElement([NotNull] this UAPublishedDataSetSourceElement publishedDataSetSourceElement)
        {
            // A null receiver fails in the argument check, so null from this method always means a
            // wrong element type, never a missing element.
            return Always.PassThroughNonNull(publishedDataSetSourceElement, nameof(publishedDataSetSourceElement)) as UAPublishedDataItemsElement;
        }

        /////////////////////////////////////////////////////////////////////////////
        ///<summary>The current OPC UA published dataset source element expressed as "published events" element.</summary>
        ///<returns>
        ///The <see cref="UAPublishedDataSetSourceElement"/> object or a derived class, as result of a successful conversion as applicable; or null.
        ///</returns>
        [CanBeNull]
        [Description("The current OPC UA published dataset source element expressed as \"published events\" element.")]
        public static UAPublishedEventsElement AsPublishedEventsElement([NotNull] this UAPublishedDataSetSourceElement publishedDataSetSourceElement)
        {
            // Same rule as the data-items conversion: the cast yields null for any source element
            // that is not a published-events element.
            return Always.PassThroughNonNull(publishedDataSetSourceElement, nameof(publishedDataSetSourceElement)) as UAPublishedEventsElement;
        }

        #endregion
    }
}
