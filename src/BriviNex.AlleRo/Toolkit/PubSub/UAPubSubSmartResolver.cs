using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Algorithms;
using BriviNex.BaseLib.Algorithms.Extensions;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.PubSub.Engine;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub;

/// <summary>
/// OPC UA PubSub smart resolver.
/// </summary>
[ComVisible(false)]
// ReSharper disable once UnusedMember.Global -- Public API
[CLSCompliant(false)]
[Description("OPC UA PubSub smart resolver.")]
public class UAPubSubSmartResolver
{
    #region Construction and Destruction

    /// <summary>
    /// Constructor that allows to specify a smart resolver key.
    /// </summary>
    /// <param name="timing">
    /// The timing abstraction to be used. (The caller is responsible for its disposal.)
    /// </param>
    /// <param name="systemClock">
    /// The OS system clock abstraction to be used.
    /// </param>
    /// <param name="smartResolverKey">
    /// The smart resolver key.
    /// </param>
    public UAPubSubSmartResolver([NotNull] ITiming timing, [NotNull] ISystemClock systemClock, [NotNull] UAPubSubSmartResolverKey smartResolverKey)
    {
        Always.RequiresNotNull(timing);
        Always.RequiresNotNull(systemClock);
        Always.RequiresNotNull(smartResolverKey);

        _smartResolverKey = smartResolverKey;

        // The caller keeps ownership of timing. This instance only stores the reference and does
        // not dispose it.
        SystemClock = systemClock;
        Timing = timing;
    }

    #endregion

    #region Public Properties

    [CanBeNull]
    public BriviNex.EasyOpc.UA.Sdk.PubSub.Configuration.PubSubConfiguration PubSubConfiguration { get; internal set; }

    [CanBeNull]
    public UAPubSubSmartEngine SmartEngine
    {
        [Pure]
        get => _smartEngine;
        internal set
        {
            // The old engine is captured before assignment so OnSmartEngineChange can see it. The
            // hook runs only on a real reference change, so setting the same engine again does not
            // recreate the resolver.
            var oldValue = _smartEngine;
            _smartEngine = value;
            if (!ReferenceEquals(_smartEngine, oldValue))
                OnSmartEngineChange(oldValue);
        }
    }

    /// <summary>
    /// Gets the smart resolver key.
    /// </summary>
    [NotNull]
    public UAPubSubSmartResolverKey SmartResolverKey
    {
        [Pure]
        get { return _smartResolverKey; }
    }

    #endregion

    #region Protected Properties

    /// <summary>
    /// Gets the repetitive resolver that executes the resolution.
    /// </summary>
    [CanBeNull]
    protected IRepetitiveResolver<UADataSetSubscriptionDescriptor> RepetitiveResolver { get; private set; }

    /// <summary>
    /// Gets the OS system clock abstraction.
    /// </summary>
    [NotNull]
    protected ISystemClock SystemClock { get; }

    /// <summary>
    /// Gets the timing abstraction.
    /// </summary>
    [NotNull]
    protected ITiming Timing { get; }

    /// <summary>
    /// Called when the value of the <see cref="ParentResult" /> property changes..
    /// </summary>
    /// <param name="oldValue">
    /// The old value.
    /// </param>
    protected virtual void OnParentResultChange(
        // ReSharper disable once UnusedParameter.Global -- For use by descendants
        [NotNull] OperationResult oldValue)
    {
        // The base implementation only checks its argument. Overrides receive the previous,
        // non-null result.
        Always.RequiresNotNull(oldValue);
    }

    /// <summary>
    /// Called when the value of the <see cref="SmartEngine" /> property changes..
    /// </summary>
    /// <param name="oldValue">
    /// The old value.
    /// </param>
    protected virtual void OnSmartEngineChange(
        // ReSharper disable once UnusedParameter.Global -- For use by descendants
        [CanBeNull] UAPubSubSmartEngine oldValue)
    {
        // The resolver is rebuilt from the key's descriptor on every engine change, and dropped
        // while no engine is assigned. Each new resolver gets its own Access handler wired through
        // SetupResolver.
        RepetitiveResolver =
            SmartEngine == null ? null : CreateResolver(SmartResolverKey.ResolverDescriptor).Optimize();
    }

    /// <summary>
    /// Executed when the resolver operation has succeeded.
    /// </summary>
    /// <param name="valueResult">
    /// The value that has been read.
    /// </param>
    protected virtual void ResolvedAction(
        // ReSharper disable once UnusedParameter.Global -- For use by descendants
        [NotNull] ValueResult<UADataSetSubscriptionDescriptor> valueResult)
    {
        // The base implementation only validates the argument and does nothing else.
        Always.RequiresNotNull(valueResult);
    }

    /// <summary>
    /// Executed when the resolver this instance serves is accessed (asynchronously).
    /// </summary>
    /// <param name="exceptionEventArgs">
    /// A <see cref="ExceptionEventArgs" /> that contains the event data.
    /// </param>
    /// <remarks>
    /// The default implementation does nothing.
    /// </remarks>
    protected virtual void ResolverAccess(
        // ReSharper disable once UnusedParameter.Global -- For use by descendants
        [NotNull] ExceptionEventArgs exceptionEventArgs)
    {
        Always.RequiresNotNull(exceptionEventArgs);
    }

    #endregion

    #region Internal Properties

    /// <summary>
    /// This is a plain counter with no synchronization or range checks. Callers own its meaning.
    /// </summary>
    public int UsageCount
    {
        [Pure]
        get => _usageCount;
        set => _usageCount = value;
    }

    /// <summary>
    /// Gets or sets the parent operation result.
    /// </summary>
    [NotNull]
    protected internal OperationResult ParentResult
    {
        // ReSharper disable once UnusedMember.Global -- Public API
        get { return _parentResult; }
        set
        {
            // Null is rejected because the field starts as OperationResult.Success and is declared
            // never null.
            Always.RequiresNotNull(value);
            // Returning early on an equal value means the change hook never fires for a redundant
            // assignment. The second comparison below can therefore only be true here.
            if (value == _parentResult)
                return;
            var oldValue = _parentResult;
            _parentResult = value;
            if (_parentResult != oldValue)
            {
                OnParentResultChange(oldValue);
            }
        }
    }

    #endregion

    #region Private Methods

    [NotNull]
    private IRepetitiveResolver<UADataSetSubscriptionDescriptor> CreateResolver(
        [NotNull] UAPubSubResolverDescriptor resolverDescriptor)
    {
        // The resolver is wired to this instance before it is returned, so no access event raised
        // later is lost.
        var resolver = NewResolver(resolverDescriptor);
        SetupResolver(resolver);
        return resolver;
    }

    [NotNull]
    private IRepetitiveResolver<UADataSetSubscriptionDescriptor> NewResolver(
        [NotNull] UAPubSubResolverDescriptor resolverDescriptor)
    {
        // Every branch returns a resolver, so a resolver with no method set, or with an
        // unsupported one, fails on each attempt with a described error instead of throwing while
        // it is being built.
        switch (resolverDescriptor.ResolverKind)
        {
            case UAPubSubResolverKind.None:
                // The failure message includes the descriptor that could not be resolved, and each
                // failing branch carries its own error id.
                return new FailingRepetitiveResolver<UADataSetSubscriptionDescriptor>(
                    descriptor => new CustomException(
                        $"Cannot resolve OPC-UA dataset subscription descriptor ({descriptor}), there is no resolver specified.")
                            .SetErrorId("BriviNex.{1DABD2D8}"));
            case UAPubSubResolverKind.PubSubDiscovery:
                // Discovery is accepted as a kind but always produces a NotImplementedException on
                // resolution.
                return new FailingRepetitiveResolver<UADataSetSubscriptionDescriptor>(
                    _ => new NotImplementedException("Discovery PubSub resolver is not implemented in this version.")
                        .SetErrorId("BriviNex.{E52C889C}"));
            case UAPubSubResolverKind.PublisherEndpoint:
                // Only the endpoint resolver gets the alias provider and the client selector. Both
                // configuration-based kinds build a fresh resolution provider from the same key
                // parameters and ResolvePublishedDataSet flag.
                return new PublisherEndpointResolver(SmartResolverKey.ResolverParameters.PublisherEndpointResolverParameters,
                    Timing, SmartResolverKey.AliasProvider, CreateConfigurationResolutionProvider(SmartResolverKey.ResolverParameters,
                        SmartResolverKey.ResolvePublishedDataSet), resolverDescriptor.PublisherEndpointDescriptor)
                {
                    ClientSelector = SmartResolverKey.ResolverParameters.ClientSelector
                };
            case UAPubSubResolverKind.PublisherFile:
                return new PublisherFileResourceResolver(SmartResolverKey.ResolverParameters.PublisherFileResourceResolverParameters,
                    Timing, CreateConfigurationResolutionProvider(SmartResolverKey.ResolverParameters, SmartResolverKey.ResolvePublishedDataSet),
                    resolverDescriptor.PublisherFileResourceDescriptor);
            default:
                // Covers enum values outside the listed kinds. The kind is put into the message to
                // help with diagnosis.
                return new FailingRepetitiveResolver<UADataSetSubscriptionDescriptor>(
                    descriptor => new CustomException(
                        $"Cannot resolve OPC-UA dataset subscription descriptor ({descriptor}), invalid resolver kind specified ({resolverDescriptor.ResolverKind}).")
                            .SetErrorId("BriviNex.{BF09A98D}"));
        }
    }

    /// <summary>
    /// Handles invariants of this type.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    [NotNull]
    private static PublisherConfigurationResolutionProvider CreateConfigurationResolutionProvider(
        [NotNull] UAPubSubResolverParameters pubSubResolverParameters, bool resolvePublishedDataSet)
    {
        return new PublisherConfigurationResolutionProvider
        {
            ResolutionParameters = pubSubResolverParameters.ConfigurationResolutionParameters,
            ResolvePublishedDataSet = resolvePublishedDataSet,
        };
    }

    /// <summary>
    /// Passes resolver access events on to the overridable ResolverAccess. The sender is not used.
    /// </summary>
    private void ResolverOnAccess([NotNull] object sender, [NotNull] ExceptionEventArgs exceptionEventArgs)
    {
        // Treat main event access
        ResolverAccess(exceptionEventArgs);
    }

    /// <summary>
    /// Sets up the specified repetitive resolver, so that it delivers events to this instance.
    /// </summary>
    private void SetupResolver([NotNull] IRepetitiveResolver<UADataSetSubscriptionDescriptor> repetitiveResolver)
    {
        // The handler is added here, and no removal appears in this class.
        repetitiveResolver.Access += ResolverOnAccess;
    }

    #endregion

    #region Private Fields

    private readonly UAPubSubSmartResolverKey _smartResolverKey;

    private int _usageCount;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private UAPubSubSmartEngine _smartEngine;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private OperationResult _parentResult = OperationResult.Success;

    #endregion
}
