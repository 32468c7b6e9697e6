namespace BriviNex.BaseLib.Configuration;

/// <summary>
///    An interface for services that provide the ability to access an entire configuration.
/// </summary>
[System.Diagnostics.Contracts.ContractClass(typeof(ConfigurationServiceContract))]
[Composition.InterfaceCompositor(typeof(ConfigurationServiceCompositor))]
[System.Runtime.InteropServices.ComVisible(false)]
public interface IConfigurationService
{
    /// <summary>
    ///    Indicates whether an application restart is needed for the configuration changes to take effect.
    /// </summary>
    /// <value>
    ///    Indicates whether an application restart is needed for the configuration changes to take effect.
    /// </value>
    [System.ComponentModel.Description("Indicates whether an application restart is needed for the configuration changes to take effect.")]
    bool RestartNeeded { get; }

    /// <summary>
    ///    Entire configuration.
    /// </summary>
    /// <value>
    ///    Entire configuration.
    /// </value>
    [JetBrains.Annotations.NotNull]
    object Configuration { get; set; }

    /// <summary>
    ///    Occurs when a configuration changes.
    /// </summary>
    /// <seealso cref="Configuration"/>
    [System.ComponentModel.Description("Occurs when a configuration changes.")]
    event System.EventHandler ConfigurationChanged;
}
