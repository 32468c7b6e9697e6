using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasyOpc.UA.Engine;

#region Enumeration UAConfigurationSources
/// <summary>
/// Determines the sources of the UA configuration.
/// </summary>
/// <seealso cref="_UASmartClientEngineParameters.ConfigurationSources"/>
/// <seealso cref="_UASmartClientEngineParameters.ConfigurationPropertyOverrides"/>
[Description("Determines the sources of the UA configuration.")]
[BaseLib.Annotations.Designable]
[DisplayName2("OPC-UA Configuration Sources")]
[ComVisible(true)]
[Guid("909F082E-9C82-449E-83CE-7DD2223FB982")]
[Flags]
public enum UAConfigurationSources
{
    #region Enumerators
    /// <summary>
    /// No source for the UA configuration.
    /// </summary>
    [Description("No source for the UA configuration.")]
    None = 0,

    /// <summary>
    /// The UA configuration is created with default values only.
    /// </summary>
    [Description("The UA configuration is created with default values only.")]
    Empty = 0x01,

    /// <summary>
    /// The UA configuration is provided internally by the component.
    /// </summary>
    [Description("The UA configuration is provided internally by the component.")]
    Internal = 0x02,

    /// <summary>
    /// The UA configuration is loaded from the configuration file of the executing application.
    /// </summary>
    [Description("The UA configuration is loaded from the configuration file of the executing application.")]
    AppConfig = 0x04,
    #endregion
}
#endregion
