/*
 * Holds a variable's name, access levels and built-in type. A UAServerVariable sets these values
 * when it attaches this object as its LeafBackEnd, and subscribes to the Read and Write events.
 */
namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.Server
{
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.NodeSpace;
using BriviNex.EasyOpc.UA.NodeSpace.Internal;

/// <summary>
/// Provides NetSdk back-end for a UA variable on a test server.
/// </summary>
internal class NetSdkUAServerVariableBackEnd : IUAVariableBackEnd
{
    #region Construction

    public NetSdkUAServerVariableBackEnd([NotNull]string name)
    {
        Name = name;
    }

    #endregion

    #region IDisposable Members

    public void Dispose()
    {
    }
    #endregion

    #region ILeafBackEnd Members

    public string Name { get; }
    #endregion

    #region IUAVariableBackEnd Members

    public UAAccessLevels AccessLevels { get; set; }

    public UABuiltInType BuiltInType { get; set; }

    /// <summary>
    /// UAServerVariable handles this event by replacing the event's AttributeData with its own read
    /// value and timestamps.
    /// </summary>
    public event EventHandler<UAVariableReadEventArgs> Read;

    public event EventHandler<UAVariableWriteEventArgs> Write;
    #endregion

}
}
