using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.ComponentModel
{

/// <summary>
/// Provides the started state of a component that can be started and stopped.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[ExceptionContractAnnotation(true)]
[PublicAPI]
public interface IReadOnlyStartable
{
    /// <summary>
    /// Determines whether the component is currently started.
    /// </summary>
    [Description("Determines whether the component is currently started.")]
    [DisplayName("Is Started")]
    bool IsStarted { get; }
}

}
