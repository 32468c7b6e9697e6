/*
 * Registers optional client wrappers into a pipeline that builds IEasyDAClient instances, based on
 * flags in the plugin's Parameters. Activate fetches the pipeline from the service provider and
 * adds one factory segment for each enabled flag, always in the same fixed order. Each private
 * factory wraps the client it receives, and most of them also copy a sub-parameter object from
 * this plugin's Parameters onto the wrapper.
 */
using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Arrangement;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.DataAccess.Optimization.Implementation;

namespace BriviNex.EasyOpc.DataAccess.Plugins.Optimizer.Internal;

/// <summary>
/// A plugin implementing EasyDAClient&lt;T&gt; optimization.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class DAOptimizerPlugin : Plugin<DAOptimizerPluginParameters>, IServiceProvider
{
    /// <summary>
    /// Activates the plugin.
    /// </summary>
    /// <remarks>
    /// This method is normally called only internally to the framework, or in special
    /// situations (e.g. during unit testing), not from a user application directly.
    /// </remarks>
    public override void Activate(IServiceProvider serviceProvider, IServiceContainer serviceContainer)
    {
        #region Argument Check

        // Both arguments are checked before the base class sees them, so a null argument fails
        // here and not inside base activation.
        Always.RequiresNotNull(serviceProvider, "serviceProvider");
        Always.RequiresNotNull(serviceContainer, "serviceContainer");

        #endregion

        // Base activation runs first, and Parameters is read only after it returns.
        base.Activate(serviceProvider, serviceContainer);

        var easyDAClientPipeline = GetMandatoryService<IArrangePipeline<IEasyDAClient>>(serviceProvider);
        // Without a pipeline, activation ends quietly and no optimization is installed.
        if (easyDAClientPipeline is null)
            return;

        // Segments are added in this order whatever the flags are. For example, if only
        // EnableRequestChunking and EnableItemCaching are true, exactly two segments are added,
        // chunking first and caching second.
        if (Parameters.EnableRequestChunking)
            easyDAClientPipeline.AddSegment(CreateRequestChunkingClient);

        if (Parameters.EnableRequestMerging)
            easyDAClientPipeline.AddSegment(CreateRequestMergingClient);

        if (Parameters.EnableParameterRestricting)
            easyDAClientPipeline.AddSegment(CreateParameterRestrictingClient);

        if (Parameters.EnableParameterBucketing)
            easyDAClientPipeline.AddSegment(CreateParameterBucketingClient);

        if (Parameters.EnableSubscriptionBlending)
            easyDAClientPipeline.AddSegment(CreateSubscriptionBlendingClient);

        if (Parameters.EnableItemCaching)
            easyDAClientPipeline.AddSegment(CreateItemCachingClient);

        if (Parameters.EnableAutoSubscribing)
            easyDAClientPipeline.AddSegment(CreateAutoSubscribingClient);

        if (Parameters.EnableServerDatabase)
            easyDAClientPipeline.AddSegment(CreateServerDatabaseClient);
    }

    /// <summary>
    /// Every request gets null, including a null serviceType, so callers that query this plugin as
    /// an IServiceProvider never get a service from it.
    /// </summary>
    [CanBeNull]
    public object GetService([CanBeNull] Type serviceType)
    {
        // This plugin does not provide any services.
        return null;
    }

    #region Private Methods

    // ReSharper disable once UseArgumentCheckHelper
    [NotNull]
    private AutoSubscribingEasyDAClient CreateAutoSubscribingClient([NotNull] IEasyDAClient client)
    {
        // This factory runs when the pipeline calls it, not during Activate, so it reads
        // Parameters.AutoSubscribingParameters at that later time. It also passes the shared
        // system timing instance.
        return new AutoSubscribingEasyDAClient(client, SystemTiming.Instance)
        {
            Parameters = Parameters.AutoSubscribingParameters,
        };
    }

    // ReSharper disable once UseArgumentCheckHelper
    [NotNull]
    private ItemCachingEasyDAClient CreateItemCachingClient([NotNull] IEasyDAClient client)
    {
        // Only the wrapped client and the system timing instance are passed, and no sub-parameters
        // are set.
        return new ItemCachingEasyDAClient(client, SystemTiming.Instance);
    }

    // ReSharper disable once UseArgumentCheckHelper
    [NotNull]
    private ParameterBucketingEasyDAClient CreateParameterBucketingClient([NotNull] IEasyDAClient client)
    {
        // This wrapper receives the bucketing sub-parameters from this plugin's Parameters.
        return new ParameterBucketingEasyDAClient(client)
        {
            Parameters = Parameters.ParameterBucketingParameters,
        };
    }

    // ReSharper disable once UseArgumentCheckHelper
    [NotNull]
    private ParameterRestrictingEasyDAClient CreateParameterRestrictingClient([NotNull] IEasyDAClient client)
    {
        // This wrapper receives the restricting sub-parameters from this plugin's Parameters.
        return new ParameterRestrictingEasyDAClient(client)
        {
            Parameters = Parameters.ParameterRestrictingParameters,
        };
    }

    // ReSharper disable once UseArgumentCheckHelper
    [NotNull]
    private ServerDatabaseEasyDAClient CreateServerDatabaseClient([NotNull] IEasyDAClient client)
    {
        // This wrapper is built from the wrapped client alone, with no parameters or timing.
        return new ServerDatabaseEasyDAClient(client);
    }

    // ReSharper disable once UseArgumentCheckHelper
    [NotNull]
    private RequestChunkingEasyDAClient CreateRequestChunkingClient([NotNull] IEasyDAClient client)
    {
        // This wrapper receives the chunking sub-parameters from this plugin's Parameters.
        return new RequestChunkingEasyDAClient(client)
        {
            Parameters = Parameters.RequestChunkingParameters,
        };
    }

    // ReSharper disable once UseArgumentCheckHelper
    [NotNull]
    private RequestMergingEasyDAClient CreateRequestMergingClient([NotNull] IEasyDAClient client)
    {
        // Request merging takes no parameters from this plugin.
        return new RequestMergingEasyDAClient(client);
    }

    // ReSharper disable once UseArgumentCheckHelper
    [NotNull]
    private SubscriptionBlendingEasyDAClient CreateSubscriptionBlendingClient([NotNull] IEasyDAClient client)
    {
        // Subscription blending takes no parameters from this plugin.
        return new SubscriptionBlendingEasyDAClient(client);
    }

    #endregion

    #region ObjectInvariant

    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // Debug.Assert is compiled only when DEBUG is defined, so this check is absent from
        // release builds.
        Debug.Assert(Parameters is not null);
    }

    #endregion
}
