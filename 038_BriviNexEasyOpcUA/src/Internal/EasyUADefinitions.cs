namespace BriviNex.EasyOpc.UA.Internal
{
#region Using directives


using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;

#pragma warning restore 1591

#endregion

/// <summary>
/// Shared defaults for the client, with trusted discovery endpoints.
/// </summary>
internal static class EasyUADefinitions
{
    /// <summary>
    /// If automatic publishing is enabled, this is the base factor to multiply by the respective
    /// operation attribute-based publishing interval (if not 0), to find an automatic publishing interval.
    /// </summary>
    public const float AutomaticPublishingFactor = 2;

    /// <summary>
    /// Default discovery host.
    /// </summary>
    public const string DiscoveryHost = "localhost";

    /// <summary>
    /// If automatic publishing is enabled, this is the minimum interval that can
    /// be chosen automatically based on the respective operation attribute-based
    /// publishing interval.
    /// </summary>
    public const int FastestAutomaticPublishingInterval = 20;

    /// <summary>
    /// Default publishing interval.
    /// </summary>
    public const int PublishingInterval = 0;

    /// <summary>
    /// Determines whether to, first of all, restrict types of monitored items to the types
    /// in EasySupportedTypes; or whether to restrict to just instantiable types.
    /// </summary>
    public const bool RestrictToSupportedTypes = false;

    /// <summary>
    /// URLs added to the Trusted Discovery Endpoints list which is a part of the local UA configuration.
    /// </summary>
    [NotNull]
    public static readonly string[] TrustedEndpointUrlStringsAdd = new string[]
    {
        "opc.tcp://uaserver.example:51210/UA/SampleServer",
        "http://uaserver.example:51211/UA/SampleServer",
        "https://uaserver.example:51212/UA/SampleServer",
        "opc.tcp://uaserver.example:62544/Quickstarts/AlarmConditionServer",
        "opc.tcp://localhost:51210/UA/SampleServer",
        "http://localhost:51211/UA/SampleServer",
        "https://localhost:51212/UA/SampleServer",
        "opc.tcp://localhost:62544/Quickstarts/AlarmConditionServer",
        "opc.tcp://localhost:4842"
    };
}
}
