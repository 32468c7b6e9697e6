using System;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.OperationModel;
using LogEntryEventHandler=BriviNex.BaseLib.Instrumentation.LogEntryEventHandler;
using System.ComponentModel;

namespace BriviNex.EasyOpc.UA.ComTypes
{

// === Event interface  ===

/// <summary>The <c>DEasyUAClientConnectionMonitoringEvents</c> interface provides run-time type-safe access to the events of the <c>EasyUAClientConnectionMonitoring</c> object.</summary>
/// <remarks>
/// The events are modelled very similarly to the newer .NET event programming model.
/// </remarks>
[ComVisible(true)]
[Guid("68427062-23DA-4e3E-82CF-74012D87B782")]
[InterfaceKind(ComInterfaceKind.Event)]
[VBScriptCompatible(false)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Description("Provides methods and events to monitor the OPC UA client connections to the server.")]
public interface DEasyUAClientConnectionMonitoringEvents
{
    /// <summary>Raised for a change in the condition of an OPC server.</summary>
    [Description("Raised for a change in the condition of an OPC server.")]
    [DispId(0x3e9)]
    void ServerConditionChanged(
        [NotNull] object sender0,
        [NotNull] EasyUAServerConditionChangedEventArgs eventArgs);

}

} // namespace BriviNex.EasyOpc.UA.ComTypes
