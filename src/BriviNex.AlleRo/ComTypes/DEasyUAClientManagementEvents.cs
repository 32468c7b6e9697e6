using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.OperationModel;
using LogEntryEventHandler=BriviNex.BaseLib.Instrumentation.LogEntryEventHandler;

namespace BriviNex.EasyOpc.UA.ComTypes
{

// === Event interface  ===

/// <summary>The <c>DEasyUAClientManagementEvents</c> interface provides run-time type-safe access to the events of the <c>EasyUAClientManagement</c> object.</summary>
/// <remarks>
/// The events are modelled very similarly to the newer .NET event programming model.
/// </remarks>
[ComVisible(true)]
[Guid("06F4301F-D43B-414f-8E93-A8B96D64FA93")]
[InterfaceKind(ComInterfaceKind.Event)]
[VBScriptCompatible(false)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Description("Exposes static events of the EasyUAClient object.")]
public interface DEasyUAClientManagementEvents
{
    /// <summary>Raised for loggable entries originating in the OPC-UA client engine and the EasyUAClient component.</summary>
    [Description("Raised for loggable entries originating in the OPC-UA client engine and the EasyUAClient component.")]
    [DispId(0x3e9)]
    void LogEntry(
        [NotNull] object sender0,
        [NotNull] BriviNex.BaseLib.Instrumentation.LogEntryEventArgs eventArgs);

}

} // namespace BriviNex.EasyOpc.UA.ComTypes
