using System;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Algorithms;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.PubSub.Configuration.Implementation;
using BriviNex.EasyOpc.UA.PubSub.Configuration.Internal;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub
{
#region Type PublisherFileResourceResolver

/// <summary>
/// Resolver for a file resource.
/// </summary>
/// <remarks>
/// <para>
/// This implementation obtains the configuration from a file resource specified by a descriptor.
/// Resource descriptors are instances of <see cref="ResourceDescriptor"/> subclasses,
/// like <see cref="EmbeddedResourceDescriptor">EmbeddedResourceDescriptor</see> or
/// <see cref="ModuleResourceDescriptor">ModuleResourceDescriptor</see>.
/// Most of the time, embedded resource descriptors will be used.
/// </para>
/// </remarks>
internal class PublisherFileResourceResolver : PeriodicConfigurationResolver
{
    #region Private Fields

    [NotNull]
    private readonly ResourceDescriptor _resourceDescriptor;

    #endregion
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="PublisherFileResourceResolver"/> class.
    /// </summary>
    /// <param name="periodicResolverParameters"></param>
    /// <param name="timing"></param>
    /// <param name="publisherConfigurationResolutionProvider"></param>
    /// <param name="resourceDescriptor"></param>
    public PublisherFileResourceResolver(
        [NotNull] PeriodicResolverParameters periodicResolverParameters,
        [NotNull] ITiming timing,
        [NotNull] PublisherConfigurationResolutionProvider publisherConfigurationResolutionProvider,
        [NotNull] ResourceDescriptor resourceDescriptor) :
        base(Check.PassThroughNonNull(periodicResolverParameters, nameof(periodicResolverParameters)), 
            Check.PassThroughNonNull(timing, nameof(timing)),
            Check.PassThroughNonNull(publisherConfigurationResolutionProvider, nameof(publisherConfigurationResolutionProvider)))
    {
        // Unlike the other arguments, this one is not passed through a null check before it is
        // stored.
        _resourceDescriptor = resourceDescriptor;
    }

    #endregion
    #region Private Methods

    /// <summary>
    /// Creates the file resource configuration.
    /// </summary>
    /// <param name="resourceDescriptor">The resource descriptor.</param>
    /// <returns>IUAReadOnlyPubSubConfiguration.</returns>
    [NotNull]
    private static IUAReadOnlyPubSubConfiguration CreateFileResourceConfiguration(
        [NotNull] ResourceDescriptor resourceDescriptor)
    {
        ValueResult<IUAReadOnlyPubSubConfiguration> readResult =
            UAPubSubMemoryConfiguration.UAEncodedReadOnlyLoader.FromResource(resourceDescriptor);
        // A load failure is reported through the result rather than thrown, and is turned below
        // into a configuration that reports the error when used.
        if(!readResult.Succeeded)
        {
            // The exception is built only when the failing configuration is used; readResult is
            // captured so its exception becomes the inner cause.
            var failResult = new UAPubSubFailingConfiguration(() => new CustomException(
                $"Failed loading the OPC UA PubSub configuration from file resource \"{resourceDescriptor}\".", readResult.Exception)
                .SetErrorId("BriviNex.{B667D297}"));
            return failResult;
        }
        return readResult.Value;
    }

    /// <summary>
    /// Gets the publish subscribe configuration.
    /// </summary>
    /// <returns>The publish subscribe configuration</returns>
    protected override IUAReadOnlyPubSubConfiguration GetPubSubConfiguration()
    {
        // The resource is loaded again on every periodic resolution, not cached.
        return CreateFileResourceConfiguration(_resourceDescriptor);
    }

    #endregion
}
#endregion
}
