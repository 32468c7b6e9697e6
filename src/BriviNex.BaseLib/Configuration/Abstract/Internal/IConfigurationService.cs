using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Composition;

namespace BriviNex.BaseLib.Configuration.Abstract.Internal
{

/// <summary>
/// Provides an abstract configuration service.
/// </summary>
[ComVisible(false)]
[InterfaceCompositor(typeof(ConfigurationServiceCompositor))]
public interface IConfigurationService
{
    /// <summary>
    /// Gets or sets the configuration parts.
    /// </summary>
    /// <value>
    /// The configuration parts.
    /// </value>
    [Description("A collection of configuration parts, keyed by their full type names."), ItemNotNull, NotNull]
    ConfigurationPartCollection ConfigurationParts
    {
        // Never null and its items are never null; assigning a new collection replaces all parts
        // at once.
        get;
        set;
    }

    /// <summary>
    /// Types of configuration parts supported by this service.
    /// </summary>
    [Description("Types of configuration parts supported by this service."), NotNull]
    IEnumerable<Type> PartTypes
    {
        // Never null; lists the part types this service can handle.
        get;
    }

    /// <summary>
    /// Indicates whether an application restart is needed for the configuration changes to take effect.
    /// </summary>
    [Description("Indicates whether an application restart is needed for the configuration changes to take effect.")]
    bool RestartNeeded
    {
        // Settable so a part change can mark that a restart is required; nothing here clears it
        // automatically.
        get;
        set;
    }

    /// <summary>
    /// Occurs when a configuration part collection changes.
    /// </summary>
    [Description("Occurs when a configuration part collection changes.")]
    event EventHandler ConfigurationPartsChanged;

}

}
