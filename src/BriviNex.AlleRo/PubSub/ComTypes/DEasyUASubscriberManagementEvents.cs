using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Instrumentation;

namespace BriviNex.EasyOpc.UA.PubSub.ComTypes;

/// <summary>
/// Exposes static events of the EasyUASubscriber object.
/// </summary>
[ComVisible(true)]
[InterfaceKind(ComInterfaceKind.Event)]
[Description("Exposes static events of the EasyUASubscriber object.")]
[Guid("78AEB4F6-5242-429A-BCFD-09C055C06CFB")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[VBScriptCompatible(false)]
public interface DEasyUASubscriberManagementEvents
{
    /// <summary>
    /// Logging event.
    /// </summary>
    [DispId(1001)]
    [Description("Raised for loggable entries originating in the OPC-UA subscriber engine and the EasyUASubscriber component.")]
    void LogEntry([NotNull] object sender0,
        [NotNull] LogEntryEventArgs eventArgs);
}
