using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.ComponentModel
{

/// <summary>
/// Contains events raised by a component that can be started and stopped.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[ExceptionContractAnnotation(true)]
[PublicAPI]
public interface IStartableEvents
{
    /// <summary>
    /// Raised when the component is starting.
    /// </summary>
    [Description("Raised when the component is starting.")]
    [DisplayName("Starting")]
    event EventHandler Starting;

    /// <summary>
    /// Raised when the component has stopped.
    /// </summary>
    [Description("Raised when the component has stopped.")]
    [DisplayName("Stopped")]
    event EventHandler Stopped;
}

}
