/*
 * Converts an SDK endpoint description collection into this library's endpoint descriptor
 * collection.
 */
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.EasyOpc.UA.Engine;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    // ReSharper disable once InconsistentNaming
#pragma warning disable 1591
    internal static class EndpointDescriptionCollectionExtension
    {
        #region Public extension methods

        [NotNull, ItemNotNull]
        public static UAEndpointDescriptorCollection ToUAEndpointDescriptorCollection([ItemCanBeNull] [NotNull] EndpointDescriptionCollection endpointDescriptionCollection)
        {
            // Each element goes through the single-argument ToUAEndpointDescriptor in the original
            // order. The results are materialized into a list before the collection is built. The
            // parameter has no this modifier, so the method is called as a plain static method.
            return new UAEndpointDescriptorCollection(endpointDescriptionCollection.Select(description => (description).ToUAEndpointDescriptor()).ToList());
        }
        #endregion
    }
#pragma warning restore 1591
}
