using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    /// <summary>
    /// <c>Resource Private Class</c>
    /// Provides a strongly typed representation of the UA endpoint description.
    /// </summary>
    internal class UAEndpointDescription
    {
        /// <summary>
        /// Constructor. Not intended to be used directly by the user.
        /// </summary>
        /// <param name="sdkEndpointDescriptionCollection">
        /// SDK <see cref="EndpointDescriptionCollection"/> object the server returns as a response to the GetEndpoints service.
        /// <c>null</c> if this endpoint description was pre-selected through URI of endpoint.
        /// </param>
        /// <param name="sdkEndpointDescription">
        /// SDK <see cref="EndpointDescription"/> object.
        /// </param>
        /// <param name="useBinaryEncoding">
        /// If true, binary encoding will be used; otherwise, XML encoding will be used.
        /// </param>
        /// <param name="isEndpointPreselected">
        /// <c>true</c> to denote the endpoint description was pre-selected through URI of endpoint.
        /// </param>
        public UAEndpointDescription(
            [NotNull, ItemCanBeNull]
            EndpointDescriptionCollection sdkEndpointDescriptionCollection,
            [NotNull]
            EndpointDescription sdkEndpointDescription,
            bool useBinaryEncoding,
            bool isEndpointPreselected)
        {
            // Values are stored as given; no null check is done here despite the NotNull
            // annotations.
            IsEndpointPreselected = isEndpointPreselected;
            SdkEndpointDescription = sdkEndpointDescription;
            // The documentation says this is null for preselected endpoints, but the parameter and
            // property are annotated NotNull; callers should not rely on either without checking.
            SdkEndpointDescriptionCollection = sdkEndpointDescriptionCollection;
            UseBinaryEncoding = useBinaryEncoding;
        }

        /// <summary>
        /// Indicates whether this endpoint description was specified by the user using endpoint's URL.
        /// </summary>
        /// <value>
        /// <c>True</c> if this endpoint description was specified by the user using endpoint's URL (the hard way).
        /// <c>False</c> if the endpoint's information came from the GetEndpoints discovery service.
        /// </value>
        public bool IsEndpointPreselected { get; }

        /// <summary>
        /// SDK <see cref="EndpointDescription"/> object.
        /// </summary>
        [NotNull]
        public EndpointDescription SdkEndpointDescription { get; }

        /// <summary>
        /// SDK <see cref="EndpointDescription"/> object the server returns as a response to the GetEndpoints service.
        /// <c>null</c> if this endpoint description was pre-selected through URI of endpoint.
        /// </summary>
        [NotNull, ItemCanBeNull]
        public EndpointDescriptionCollection SdkEndpointDescriptionCollection { get; }

        /// <summary>
        /// If true, binary encoding will be used; otherwise, XML encoding will be used.
        /// </summary>
        public bool UseBinaryEncoding { get; }
    }
}
