namespace BriviNex.EasyOpc.UA.NodeSpace.Internal
{
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

/// <summary>
/// Interface to an OPC-UA selfmade server component.
/// </summary>
[ComVisible(false)]
public interface IUAComponentBackEnd : IDisposable
{
    /// <summary>
    /// The root back-end.
    /// </summary>
    [NotNull]
    IUAFolderBackEnd RootBackEnd { get; }

    /// <summary>
    /// Starts the selfmade server component.
    /// </summary>
    void Start();

    /// <summary>
    /// Stops the selfmade server component.
    /// </summary>
    void Stop();

} // IUAComponentBackEnd
}
