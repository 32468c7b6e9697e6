/*
 * Exposes six boolean diagnostic switches. Each is fetched from SwitchManager by a name constant,
 * and its attributes give its description and default value. Four switches default to "1", while
 * SdkMethod and SdkObject default to "0".
 */
namespace BriviNex.EasyOpc.UA.Toolkit.Diagnostics;

using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Diagnostics.Managed.Extensions;

/// <summary>
/// Component-specific debugging and tracing switches
/// </summary>
internal static class AreaSwitches
{
    #region Constant Fields

    /// <summary>
    /// Each constant is used by both the switch attributes and the lookup call, so the attributes
    /// and the fetched switch always share one name. Renaming a constant changes the name under
    /// which that switch is configured.
    /// </summary>
    private const string ConfigurationName = "BriviNex.EasyOpc.UA.Toolkit.Configuration";
    private const string SdkCallbackName = "BriviNex.EasyOpc.UA.Toolkit.SdkCallback";
    private const string SdkEnvironmentName = "BriviNex.EasyOpc.UA.Toolkit.SdkEnvironment";
    private const string SdkMethodName = "BriviNex.EasyOpc.UA.Toolkit.SdkMethod";
    private const string SdkObjectName = "BriviNex.EasyOpc.UA.Toolkit.SdkObject";
    private const string SdkTargetName = "BriviNex.EasyOpc.UA.Toolkit.SdkTarget";

    #endregion

    #region Managed Debugging and Tracing Areas

    /// <summary>
    /// The switch is created once by the static initializer, and every later read returns that same
    /// BooleanSwitch instance.
    /// </summary>
    [NotNull]
    [SwitchAttribute(ConfigurationName, typeof(BooleanSwitch), SwitchDescription = "Display calls for UA configuration area.")]
    [SwitchDefaultAttribute(ConfigurationName, "1")]
    public static BooleanSwitch Configuration { get; } = SwitchManager.Instance.ProtectedGetBooleanSwitch(ConfigurationName);

    [NotNull]
    [SwitchAttribute(SdkCallbackName, typeof(BooleanSwitch), SwitchDescription = "Display calls for UA SDK callback area.")]
    [SwitchDefaultAttribute(SdkCallbackName, "1")]
    public static BooleanSwitch SdkCallback { get; } = SwitchManager.Instance.ProtectedGetBooleanSwitch(SdkCallbackName);

    [NotNull]
    [SwitchAttribute(SdkEnvironmentName, typeof(BooleanSwitch), SwitchDescription = "Display calls for UA SDK environment area.")]
    [SwitchDefaultAttribute(SdkEnvironmentName, "1")]
    public static BooleanSwitch SdkEnvironment { get; } = SwitchManager.Instance.ProtectedGetBooleanSwitch(SdkEnvironmentName);

    /// <summary>
    /// Unlike the configuration, callback, environment and target switches, this switch and
    /// SdkObject default to "0".
    /// </summary>
    [NotNull]
    [SwitchAttribute(SdkMethodName, typeof(BooleanSwitch), SwitchDescription = "Display calls for UA SDK method area.")]
    [SwitchDefaultAttribute(SdkMethodName, "0")]
    public static BooleanSwitch SdkMethod { get; } = SwitchManager.Instance.ProtectedGetBooleanSwitch(SdkMethodName);

    [NotNull]
    [SwitchAttribute(SdkObjectName, typeof(BooleanSwitch), SwitchDescription = "Display calls for UA SDK object access.")]
    [SwitchDefaultAttribute(SdkObjectName, "0")]
    public static BooleanSwitch SdkObject { get; } = SwitchManager.Instance.ProtectedGetBooleanSwitch(SdkObjectName);

    [NotNull]
    [SwitchAttribute(SdkTargetName, typeof(BooleanSwitch), SwitchDescription = "Display calls for UA SDK target area.")]
    [SwitchDefaultAttribute(SdkTargetName, "1")]
    public static BooleanSwitch SdkTarget { get; } = SwitchManager.Instance.ProtectedGetBooleanSwitch(SdkTargetName);

    #endregion
}
