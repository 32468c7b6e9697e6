using System.Collections.ObjectModel;
using Opc.Ua;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Extensions;

namespace BriviNex.EasyOpc.UA.Toolkit.Client;

/// <summary>
/// Internal implementation of a client session that supports enhanced functionality beyond just OPC operations.
/// </summary>
/// <remarks>
/// Note: Using this type as a public API would need refactoring.
/// </remarks>
internal class UAEnhancedClientSession : UAEnhancedClientSessionBase
{
    #region Construction and Destruction

    /// <summary>
    /// Creates the instance.
    /// </summary>
    /// <param name="serviceProvider">Service provider used to get services.</param>
    /// <param name="endpointDescriptor">Describes the endpoint to connect to.</param>
    public UAEnhancedClientSession([NotNull] IServiceProvider serviceProvider, [NotNull] UAEndpointDescriptor endpointDescriptor)
        : base(Check.PassThroughNonNull(serviceProvider, nameof(serviceProvider)), Check.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)))
    {
    }
    #endregion

    #region Internal Implementation

    /// <summary>
    /// Wildcard patterns, used only with heuristics on, for profile URIs that have no exact entry
    /// in the dictionary.
    /// </summary>
    [NotNull]
    private static Collection<KeyValuePair<string, UAServerProfileData>> ProfileUriStringPatternMatchServerProfileDataCollection
    {
        get { return InitializeProfileUriStringPatternMatchServerProfileDataCollection.Value; }
    }

    [NotNull]
    private static readonly Initialize<Collection<KeyValuePair<string, UAServerProfileData>>> InitializeProfileUriStringPatternMatchServerProfileDataCollection =
        new(CreateProfileUriStringPatternMatchServerProfileDataCollection);

    /// <summary>
    /// Order matters: the first pattern that matches wins. NanoEmbeddedDevice leaves
    /// MaximumSubscriptionsPerSession at its default.
    /// </summary>
    [NotNull]
    private static Collection<KeyValuePair<string, UAServerProfileData>> CreateProfileUriStringPatternMatchServerProfileDataCollection()
    {
        return new Collection<KeyValuePair<string, UAServerProfileData>>
        {
            new KeyValuePair<string, UAServerProfileData>(
                "http://opcfoundation.org/UA-Profile/Server/EmbeddedUA*",
                new UAServerProfileData { MaximumSubscriptionsPerSession = 2, ServerProfileLevel = UAServerProfileLevel.EmbeddedUA }),

            new KeyValuePair<string, UAServerProfileData>(
                "http://opcfoundation.org/UA-Profile/Server/MicroEmbeddedDevice*",
                new UAServerProfileData { MaximumSubscriptionsPerSession = 1, ServerProfileLevel = UAServerProfileLevel.MicroEmbeddedDevice }),

            new KeyValuePair<string, UAServerProfileData>(
                "http://opcfoundation.org/UA-Profile/Server/NanoEmbeddedDevice*",
                new UAServerProfileData { ServerProfileLevel = UAServerProfileLevel.NanoEmbeddedDevice }),

            new KeyValuePair<string, UAServerProfileData>(
                "http://opcfoundation.org/UA-Profile/Server/StandardUA*",
                new UAServerProfileData { MaximumSubscriptionsPerSession = 5, ServerProfileLevel = UAServerProfileLevel.StandardUA }),
        };
    }

    /// <summary>
    /// Build-info patterns checked before any advertised profile, for devices whose profiles do not
    /// reflect their real subscription limit.
    /// </summary>
    [NotNull]
    private static Collection<KeyValuePair<BuildInfo, UAServerProfileData>> SdkBuildInfoPatternMatchServerProfileDataCollection
    {
        get { return InitializeSdkBuildInfoPatternMatchServerProfileDataCollection.Value; }
    }

    [NotNull]
    private static readonly Initialize<Collection<KeyValuePair<BuildInfo, UAServerProfileData>>> InitializeSdkBuildInfoPatternMatchServerProfileDataCollection =
        new(CreateSdkBuildInfoPatternMatchServerProfileDataCollection);

    /// <summary>
    /// A device with product name "ADAM-6317" is treated as allowing a single subscription per
    /// session, whatever profiles it advertises.
    /// </summary>
    [NotNull]
    private static Collection<KeyValuePair<BuildInfo, UAServerProfileData>> CreateSdkBuildInfoPatternMatchServerProfileDataCollection()
    {
        return new Collection<KeyValuePair<BuildInfo, UAServerProfileData>>
        {
            new KeyValuePair<BuildInfo, UAServerProfileData>(
                new BuildInfo { ProductName = "ADAM-6317" },
                new UAServerProfileData { MaximumSubscriptionsPerSession = 1, ServerProfileLevel = UAServerProfileLevel.EmbeddedUA }),
        };
    }

    [ElementsNotNull]
    [NotNull]
    private static Dictionary<string, UAServerProfileData> ServerProfileDataDictionary
    {
        get { return InitializeServerProfileDataDictionary.Value; }
    }

    [NotNull]
    private static readonly Initialize<Dictionary<string, UAServerProfileData>> InitializeServerProfileDataDictionary =
        new(CreateServerProfileDataDictionary);

    /// <summary>
    /// Exact profile URIs, tried before the wildcard patterns. Each URI appears once, so the
    /// dictionary initializer does not throw.
    /// </summary>
    [ElementsNotNull]
    [NotNull]
    private static Dictionary<string, UAServerProfileData> CreateServerProfileDataDictionary()
    {
        return new Dictionary<string, UAServerProfileData>
        {
            ["http://opcfoundation.org/UA-Profile/Server/EmbeddedUA"] = new() { MaximumSubscriptionsPerSession = 2, ServerProfileLevel = UAServerProfileLevel.EmbeddedUA },
            ["http://opcfoundation.org/UA-Profile/Server/EmbeddedUA2017"] = new() { MaximumSubscriptionsPerSession = 2, ServerProfileLevel = UAServerProfileLevel.EmbeddedUA },
            ["http://opcfoundation.org/UA-Profile/Server/EmbeddedUA2022"] = new() { MaximumSubscriptionsPerSession = 2, ServerProfileLevel = UAServerProfileLevel.EmbeddedUA },
            ["http://opcfoundation.org/UA-Profile/Server/MicroEmbeddedDevice"] = new() { MaximumSubscriptionsPerSession = 1, ServerProfileLevel = UAServerProfileLevel.MicroEmbeddedDevice },
            ["http://opcfoundation.org/UA-Profile/Server/MicroEmbeddedDevice2017"] = new() { MaximumSubscriptionsPerSession = 1, ServerProfileLevel = UAServerProfileLevel.MicroEmbeddedDevice },
            ["http://opcfoundation.org/UA-Profile/Server/MicroEmbeddedDevice2022"] = new() { MaximumSubscriptionsPerSession = 1, ServerProfileLevel = UAServerProfileLevel.MicroEmbeddedDevice },
            ["http://opcfoundation.org/UA-Profile/Server/NanoEmbeddedDevice"] = new() { ServerProfileLevel = UAServerProfileLevel.NanoEmbeddedDevice },
            ["http://opcfoundation.org/UA-Profile/Server/NanoEmbeddedDevice2017"] = new() { ServerProfileLevel = UAServerProfileLevel.NanoEmbeddedDevice },
            ["http://opcfoundation.org/UA-Profile/Server/NanoEmbeddedDevice2022"] = new() { ServerProfileLevel = UAServerProfileLevel.NanoEmbeddedDevice },
            ["http://opcfoundation.org/UA-Profile/Server/StandardUA"] = new() { MaximumSubscriptionsPerSession = 5, ServerProfileLevel = UAServerProfileLevel.StandardUA },
            ["http://opcfoundation.org/UA-Profile/Server/StandardUA2017"] = new() { MaximumSubscriptionsPerSession = 5, ServerProfileLevel = UAServerProfileLevel.StandardUA },
            ["http://opcfoundation.org/UA-Profile/Server/StandardUA2022"] = new() { MaximumSubscriptionsPerSession = 2, ServerProfileLevel = UAServerProfileLevel.StandardUA },
        };
    }

    /// <summary>
    /// Returns null when no entry matches, so callers must treat the URI as an unknown profile.
    /// </summary>
    [CanBeNull]
    private static UAServerProfileData FindServerProfileData([NotNull] string serverProfileUriString, bool allowHeuristics)
    {
        if (ServerProfileDataDictionary.TryGetValue(serverProfileUriString, out UAServerProfileData result))
            return result;

        if (allowHeuristics)
        {
            // FirstOrDefault on a KeyValuePair yields a default pair when nothing matches, whose
            // Value is null.
            return ProfileUriStringPatternMatchServerProfileDataCollection
                .FirstOrDefault(pair => serverProfileUriString.MatchPattern(pair.Key))
                .Value;
        }

        return null;
    }

    /// <summary>
    /// Combines all advertised profiles into one limit. An empty array means no limit
    /// (Int32.MaxValue). If profiles are given but none is recognised, the limit is 0.
    /// </summary>
    [NotNull]
    internal static UAServerProfileData CalculateEffectiveServerProfileData(
        [ItemCanBeNull] [NotNull] string[] sdkServerProfileArray, [CanBeNull] BuildInfo sdkBuildInfo, bool allowHeuristics)
    {
        // A build-info match overrides the profile array entirely.
        if ((sdkBuildInfo is not null) && allowHeuristics)
        {
            UAServerProfileData serverProfileData = SdkBuildInfoPatternMatchServerProfileDataCollection
                .FirstOrDefault(pair => sdkBuildInfo.MatchPattern(pair.Key))
                .Value;
            if (serverProfileData is not null)
                return serverProfileData;
        }

        if (sdkServerProfileArray.Length <= 0)
        {
            // Not specified, max subscriptions not limited
            return new UAServerProfileData { MaximumSubscriptionsPerSession = Int32.MaxValue };
        }

        // Starts at 0 so the largest recognised limit wins. For example, MicroEmbeddedDevice (1)
        // and EmbeddedUA (2) together give 2.
        int maximumSubscriptionsPerSession = 0;
        // If any such profile is specified, check subscriptions, otherwise do not enforce.
        UAServerProfileLevel serverProfileLevel = UAServerProfileLevel.None;
        // Profile level should never be used for any decision.

        foreach (var sdkServerProfile in sdkServerProfileArray)
        {
            // A null entry becomes an empty string, which matches no exact URI and is then handed
            // to the pattern matching.
            var effectiveServerProfileData = FindServerProfileData(sdkServerProfile ?? "", allowHeuristics);
            if (effectiveServerProfileData is not null)
            {
                int maximumSubscriptionCount = effectiveServerProfileData.MaximumSubscriptionsPerSession;
                // Any StandardUA-level profile forces 5, overriding the table value. This includes
                // StandardUA2022, whose table value is 2.
                if (effectiveServerProfileData.ServerProfileLevel >= UAServerProfileLevel.StandardUA)
                {
                    // Server claims at least Standard UA compatibility. Server always has at least one subscription
                    // for status events, so allow for that in effect.
                    maximumSubscriptionCount = 5;
                }
                maximumSubscriptionsPerSession = Math.Max(maximumSubscriptionCount, maximumSubscriptionsPerSession);
                // Note that we never set maximumSubscriptionsPerSession to zero, so once a profile
                // is identified, even with no MaximumSubscriptionsPerSession (e.g. NanoEmbeddedDevice),
                // max subscriptions restriction are always enforced.
                if (effectiveServerProfileData.ServerProfileLevel != UAServerProfileLevel.None)
                {
                    // The highest recognised level is kept. It is only reported and is not used in
                    // the subscription limit.
                    serverProfileLevel = (UAServerProfileLevel)Math.Max(
                        (int)effectiveServerProfileData.ServerProfileLevel, (int)serverProfileLevel);
                }
            }
        }

        return new UAServerProfileData
        {
            MaximumSubscriptionsPerSession = maximumSubscriptionsPerSession,
            ServerProfileLevel = serverProfileLevel,
        };
    }

    /// <summary>
    /// Each server-state handler stores a distinct engine error on the session. Nothing is thrown
    /// here.
    /// </summary>
    internal void ServerFailed()
    {
        // Create the exception
        var exception = UAEngineException.Create(4701);
        // Store it to be used later
        SessionException = exception;
    }

    internal void ServerNoConfiguration()
    {
        // Create the exception
        var exception = UAEngineException.Create(4702);
        // Store it to be used later
        SessionException = exception;
    }

    internal void ServerShutdown()
    {
        // Create the exception
        var exception = UAEngineException.Create(4704);
        // Store it to be used later
        SessionException = exception;
    }

    internal void ServerSuspended()
    {
        // Create the exception
        var exception = UAEngineException.Create(4703);
        // Store it to be used later
        SessionException = exception;
    }

    /// <remarks>
    /// Implements <see cref="UAClientSessionBase.CreateClientSessionParameters"/> in a specific derived class.
    /// </remarks>
    [NotNull]
    protected override UAClientSessionParameters CreateClientSessionParameters()
    {
        return UAEnhancedClientSessionParameters.Default;
    }

    /// <summary>
    /// The base is called first so the session is fully connected before the server's profiles are
    /// queried for the subscription limit.
    /// </summary>
    protected override void OnConnected()
    {
        base.OnConnected();

        // Start status subscription add timer, if applicable
        if (UseStatusSubscription())
        {
            // The point is that it will check for subscriptions legibility, so let us wait some time
            _addStatusClientSubscriptionTimer.Once(
                EnhancedClientSessionParameters.StatusSubscriptionSamplingInterval);
        }
    }

    /// <summary>
    /// The timer is stopped before the subscription is removed, so a pending tick cannot add a new
    /// status subscription after the cleanup.
    /// </summary>
    protected override void OnDisconnected()
    {
        // Stop status subscription add timer, if applicable
        _addStatusClientSubscriptionTimer?.Disable();

        // Remove and destroy the status subscription, if we added it
        UAStatusClientSubscription statusClientSubscription = _statusClientSubscription;
        // The field is read once into a local, so the null check and the removal work on the same
        // instance.
        if (statusClientSubscription is not null)
        {
            RemoveSubscription(statusClientSubscription);
        }

        // Cleared even when nothing was removed, so the next connect starts without a status
        // subscription.
        _statusClientSubscription = null;

        // Call the default implementation
        base.OnDisconnected();
    }

    /// <summary>
    /// The timer exists only while an engine is set and status subscriptions are enabled. Otherwise
    /// the field keeps its previous value.
    /// </summary>
    protected override void OnClientEngineChange(UAClientEngine oldValue)
    {
        // Call the default implementation
        base.OnClientEngineChange(oldValue);

        // Create/destroy the status subscription add timer
        if ((ClientEngine is not null) && EnhancedClientSessionParameters.EnableStatusSubscription)
        {
            // A timer tick only adds the subscription to the session. Creating it on the server
            // happens later, through the session.
            _addStatusClientSubscriptionTimer = Timing.CreateTimer(_ =>
            {
                // Create enhanced subscription and add to the session
                // Does NOT request server to create it (yet)
                UAStatusClientSubscription statusClientSubscription = CreateStatusSubscription();
                AddSubscription(statusClientSubscription);
                _statusClientSubscription = statusClientSubscription;
            });
        }
    }

    /// <summary>
    /// The publishing interval is half the sampling interval, at least 1. For example, 1000 gives
    /// 500 and 1 gives 1. A sampling interval of 0 or less gives 1000.
    /// </summary>
    [NotNull]
    private UAStatusClientSubscription CreateStatusSubscription()
    {
        int samplingInterval = EnhancedClientSessionParameters.StatusSubscriptionSamplingInterval;
        return new UAStatusClientSubscription(
            new UASubscriptionParameters(samplingInterval > 0 ? Math.Max(1, samplingInterval / 2) : 1000,
                0x_FF), samplingInterval);
    }

    /// <summary>
    /// Heuristics are always allowed here, so build-info and wildcard matches can lower the limit.
    /// </summary>
    private int GetMaximumSubscriptionsPerSession()
    {
        var sdkServerProfileArray = GetSdkServerProfileArray();
        var sdkBuildInfo = GetSdkBuildInfo();
        var effectiveServerProfileData = CalculateEffectiveServerProfileData(sdkServerProfileArray, sdkBuildInfo, true);
        return effectiveServerProfileData.MaximumSubscriptionsPerSession;
    }

    /// <summary>
    /// At least 2 subscriptions are required: one for status and at least one left for the caller.
    /// An unrecognised profile set gives 0, so no status subscription is added.
    /// </summary>
    private bool UseStatusSubscription()
    {
        if (!EnhancedClientSessionParameters.EnableStatusSubscription)
            return false;

        int maximumSubscriptionsPerSession = GetMaximumSubscriptionsPerSession();

        // Subscription count is limited and not enough subscriptions reserved for status events.
        if (maximumSubscriptionsPerSession < 2)
            return false;

        // We have enough subscription to even add status subscription and still have 1 subscription free.
        return true;
    }

    [CanBeNull]
    private ITimerAbstraction _addStatusClientSubscriptionTimer;

    [CanBeNull]
    private UAStatusClientSubscription _statusClientSubscription;

    #endregion
}
