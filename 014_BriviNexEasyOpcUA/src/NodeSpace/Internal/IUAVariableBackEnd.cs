namespace BriviNex.EasyOpc.UA.NodeSpace.Internal
{
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.NodeSpace;

/// <summary>
/// A simulated OPC-UA variable.
/// </summary>
/// <threadsafety static="true" instance="true" />
public interface IUAVariableBackEnd : ILeafBackEnd, IUANodeBackEnd
{
    /// <summary>
    /// Access levels.
    /// </summary>
    UAAccessLevels AccessLevels { get; set; }

    /// <summary>
    /// Built-in type.
    /// </summary>
    UABuiltInType BuiltInType { get; set; }

    /// <summary>
    /// Raised when the variable read takes place.
    /// </summary>
    event EventHandler<UAVariableReadEventArgs> Read;

    /// <summary>
    /// Raised when the variable write takes place.
    /// </summary>
    event EventHandler<UAVariableWriteEventArgs> Write;

} // interface IUAVariableBackEnd
}
