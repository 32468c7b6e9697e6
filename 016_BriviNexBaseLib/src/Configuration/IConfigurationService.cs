using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Configuration.Portable;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Configuration
{
    /// <summary>
    /// Configuration service interface.
    /// </summary>
    [ComVisible(false)]
    [InterfaceCompositor(typeof(ConfigurationServiceCompositor))]
    public interface IConfigurationService
    {
        /// <summary>
        /// Configuration.
        /// </summary>
        [NotNull]
        object Configuration { get; set; }

        /// <summary>
        /// Indicates whether an application restart is needed for the configuration changes to take effect.
        /// </summary>
        [Description("Indicates whether an application restart is needed for the configuration changes to take effect.")]
        bool RestartNeeded { get; }

        /// <summary>
        /// Occurs when a configuration changes.
        /// </summary>
        [Description("Occurs when a configuration changes.")]
        event EventHandler ConfigurationChanged;
    }
}
