using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;
using BriviNex.EasyOpc.AlarmsAndEvents.Implementation;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{

/// <summary>
/// Provides access to settings for IEasyAEClient objects.
/// </summary>
[ComVisible(false)]
[InterfaceCompositor(typeof(EasyAEClientSettingsCompositor))]
[Description("Provides access to settings for IEasyAEClient objects.")]
public interface IEasyAEClientSettings
{

    /// <summary>
    /// Contains parameters that influence the behavior of just this instance of the component.
    /// </summary>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [Description("Contains parameters that influence the behavior of just this instance of the component.")]
    EasyAEInstanceParameters InstanceParameters { get; set; }

    /// <summary>
    /// Contains parameters that influence the behavior of the component when it is isolated.
    /// </summary>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [Description("Contains parameters that influence the behavior of the component when it is isolated.")]
    EasyAEAdaptableParameters IsolatedParameters { get; set; }

    /// <summary>
    /// Specifies that you wish that the EasyAEClient object instance works with an "isolated" connection to the OPC server,
    /// i.e. one that is not shared with other instances.
    /// </summary>
    [Description("Specifies that you wish that the EasyAEClient object instance works with an \"isolated\" connection to the OPC server, i.e. one that is not shared with other instances.")]
    Boolean Isolated { get; set; }

} // IEasyAEClientSettings

} // namespace BriviNex.EasyOpc.AlarmsAndEvents
