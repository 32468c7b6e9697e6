using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.PubSub.Configuration.Implementation;
using BriviNex.EasyOpc.UA.PubSub.Engine;
using BriviNex.EasyOpc.UA.PubSub.InformationModel;
using BriviNex.EasyOpc.UA.PubSub.InformationModel.Extensions;
using BriviNex.EasyOpc.UA.Internal;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub
{

#region Type PublisherEndpointResolver

/// <summary>
/// Resolver for the publisher server endpoint.
/// </summary>
/// <remarks>
/// <para>
/// This implementation obtains the configuration using EasyOPC UA client and for the specified server endpoint,
/// that will be the node where the PubSub configuration is placed.
/// </para>
/// </remarks>
internal class PublisherEndpointResolver : PeriodicConfigurationResolver
{
    #region Private Fields

    [NotNull]
    private readonly UAEndpointDescriptor _endpointDescriptor;

    [NotNull]
    private readonly Lazy<IEasyUAClient> _lazyClient;

    [NotNull]
    private readonly UAPublisherEndpointResolverParameters _publisherEndpointResolverParameters;

    #endregion
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="PublisherEndpointResolver"/> class.
    /// </summary>
    /// <param name="publisherEndpointResolverParameters"></param>
    /// <param name="timing"></param>
    /// <param name="aliasProvider"></param>
    /// <param name="publisherConfigurationResolutionProvider"></param>
    /// <param name="endpointDescriptor"></param>
    public PublisherEndpointResolver(
        [NotNull] UAPublisherEndpointResolverParameters publisherEndpointResolverParameters,
        [NotNull] ITiming timing, [NotNull] IAliasProvider aliasProvider,
        [NotNull] PublisherConfigurationResolutionProvider publisherConfigurationResolutionProvider,
        [NotNull] UAEndpointDescriptor endpointDescriptor) :
        base(Check.PassThroughNonNull(publisherEndpointResolverParameters, nameof(publisherEndpointResolverParameters)),
            Check.PassThroughNonNull(timing, nameof(timing)),
            Check.PassThroughNonNull(publisherConfigurationResolutionProvider,
                nameof(publisherConfigurationResolutionProvider)))
    {
        // Unlike the other arguments, this one is not passed through a null check before it is
        // stored.
        _endpointDescriptor = endpointDescriptor;
        // The client is built on first use, not here, so ClientSelector can still be set after
        // construction; a change made after the first fetch has no effect because the Lazy keeps
        // the first client.
        _lazyClient = new Lazy<IEasyUAClient>(() =>
            EasyUAClientCoreProvider.Instance.ProvideObject((ClientSelector, LicensingContext.Empty, aliasProvider)));
        _publisherEndpointResolverParameters = publisherEndpointResolverParameters;
    }

    #endregion
    #region Public Properties

    /// <summary>
    /// Gets or sets the client selector.
    /// </summary>
    /// <value>The client selector.</value>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public EasyUAClientSelector ClientSelector { get; set; } = new();

    #endregion
    #region Protected Properties

    /// <summary>
    /// Gets the publisher endpoint descriptor
    /// </summary>
    /// <value>The publisher endpoint.</value>
    protected override UAEndpointDescriptor PublisherEndpointDescriptor => _endpointDescriptor;

    #endregion
    #region Private Methods

    /// <summary>
    /// Gets the publish subscribe configuration.
    /// </summary>
    /// <returns>The publish subscribe configuration</returns>
    protected override IUAReadOnlyPubSubConfiguration GetPubSubConfiguration()
    {
        // Runs on every periodic resolution, so the server is asked again each period rather than
        // the result being cached here.
        return CreateServerEndpointConfiguration(_endpointDescriptor);
    }

    /// <summary>
    /// Creates the server endpoint configuration.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <returns>IUAReadOnlyPubSubConfiguration.</returns>
    [ThrowsNothing]
    [NotNull]
    private IUAReadOnlyPubSubConfiguration CreateServerEndpointConfiguration([NotNull] UAEndpointDescriptor endpointDescriptor)
    {
        // The first call creates the shared client, and later periodic fetches reuse it.
        var client = _lazyClient.Value;
        var publishSubscribeClient = client.AsPublishSubscribeClient();

        // Any exception from the access-or-load call is captured in the result instead of
        // propagating, which is what lets this method be marked as throwing nothing.
        var operationResult = ValueResult.PerformOperation(() =>
            publishSubscribeClient.AccessOrLoadReadOnlyConfiguration(endpointDescriptor,
                _publisherEndpointResolverParameters.PubSubConfigurationAccessMethod));

        var exception = operationResult.Exception;
        if (exception != null)
        {
            // A failure still yields a configuration object, so the periodic caller always gets a
            // non-null result; the exception is created only when the failing configuration is
            // used, and it keeps the original exception as the inner cause.
            IUAReadOnlyPubSubConfiguration result = new UAPubSubFailingConfiguration(() =>
                new CustomException($"Failure creating read-only OPC-UA PubSub configuration object for server endpoint \"{endpointDescriptor}\".", exception)
                .SetErrorId("BriviNex.{648DE539}"));
            return result;
        }
        return operationResult.Value;
    }

    /// <summary>
    /// Marked as used implicitly so the empty method is not reported as dead code.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion
}

#endregion

}
