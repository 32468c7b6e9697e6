using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
/// <summary>
/// <see cref="EasyAEClient"/> Configuration event interface.
/// </summary>
[ComVisible(true)]
[Description("Allows static configuration of the EasyAEClient object.")]
[Guid("997848ED-916C-4253-903B-0BB63AC9995A")]
[InterfaceKind(ComInterfaceKind.EventSinkHelper)]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
[SuppressMessage("BriviNex.Interoperability", "CX1404:ComVisibleInterfaceNaming")]
[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyAEClient")]
[VBScriptCompatible(false)]
public interface DEasyAEClientConfigurationEvents
{
    /// <summary>
    /// Raised for loggable entries originating in the OPC-UA client engine and the <b>EasyAEClient</b> component.
    /// </summary>
    [Description("Raised for loggable entries originating in the OPC-UA client engine and the EasyAEClient component.")]
    [DispId(1)]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyAEClient")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_loggable")]
    void LogEntry([NotNull] object sender, [NotNull] LogEntryEventArgs eventArgs);
}
}
