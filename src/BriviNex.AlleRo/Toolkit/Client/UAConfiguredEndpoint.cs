namespace BriviNex.EasyOpc.UA.Toolkit.Client;

using JetBrains.Annotations;
using Opc.Ua;

/// <summary>
/// Parameters representing a server endpoint.
/// </summary>
/// <remarks>
/// SDK-independent counterpart of Opc.Ua.ConfiguredEndpoint.
/// </remarks>
internal class UAConfiguredEndpoint
{
    #region Construction

    /// <summary></summary>
    public UAConfiguredEndpoint(
        [NotNull, ItemCanBeNull] EndpointDescriptionCollection sdkEndpointDescriptionCollection,
        [NotNull] ConfiguredEndpoint sdkConfiguredEndpoint,
        bool useBinaryEncoding,
        bool isEndpointPreselected)
    {
        // All four values are stored as given, without checks.
        this.IsEndpointPreselected = isEndpointPreselected;
        this.SdkConfiguredEndpoint = sdkConfiguredEndpoint;
        this.SdkEndpointDescriptionCollection = sdkEndpointDescriptionCollection;
        this.UseBinaryEncoding = useBinaryEncoding;
    }

    #endregion

    /// <summary></summary>
    public bool IsEndpointPreselected { get; }

    /// <summary>
    /// An SDK-specific endpoint object to be used with the client SDK (Session.EndpointConfiguration).
    /// </summary>
    [CanBeNull]
    public ConfiguredEndpoint? SdkConfiguredEndpoint { get; }

    /// <summary>
    /// The SDK endpoint requested during discovery.
    /// </summary>
    [CanBeNull, ItemCanBeNull]
    public EndpointDescriptionCollection? SdkEndpointDescriptionCollection { get; }

    /// <summary>
    /// True if binary encoding needs to be used.
    /// Set when the endpoint is read from a configuration.
    /// </summary>
    public bool UseBinaryEncoding { get; }
}
