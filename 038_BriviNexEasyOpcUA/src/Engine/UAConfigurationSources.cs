using System;
using BriviNex.BaseLib;


namespace BriviNex.EasyOpc.UA.Engine
{
/// <summary>
/// Determines the sources of the UA configuration.
/// </summary>
[Flags]
[System.Runtime.InteropServices.ComVisible(true)]
[System.ComponentModel.Description("Determines the sources of the UA configuration.")]
[System.Runtime.InteropServices.Guid("909F082E-9C82-449E-83CE-7DD2223FB982")]
[BriviNex.BaseLib.Annotations.Designable]
public enum UAConfigurationSources : int
{
    /// <summary>
    /// No source for the UA configuration.
    /// </summary>
    [System.ComponentModel.Description("No source for the UA configuration.")] None = 0,

    /// <summary>
    /// The UA configuration is created with default values only.
    /// </summary>
    [System.ComponentModel.Description("The UA configuration is created with default values only.")] Empty = 1,

    /// <summary>
    /// The UA configuration is provided internally by the component.
    /// </summary>
    [System.ComponentModel.Description("The UA configuration is provided internally by the component.")] Internal = 2,

    /// <summary>
    /// The UA configuration is loaded from the configuration file of the executing application.
    /// </summary>
    [System.ComponentModel.Description("The UA configuration is loaded from the configuration file of the executing application.")] AppConfig = 4
}
} // generated namespace
