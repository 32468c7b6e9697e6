using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.AlarmsAndEvents.ComTypes
{
    /// <summary>
    /// Describes the event interface for the <see cref="AlarmsAndEvents.EasyAEClientManagement"/> object.
    /// </summary>
    [ComVisible(true)]
    [Description("Allows static management and configuration of the EasyAEClient object.")]
    [Guid("997848ED-916C-4253-903B-0BB63AC9995A")]
    [InterfaceKind(ComInterfaceKind.EventInterface)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [VBScriptCompatible(false)]
    public interface DEasyAEClientManagementEvents
    {
        #region Event EasyAEClientManagement.LogEntry()

        /// <summary>
        /// Raised for loggable entries originating in the OPC-UA client engine and the EasyAEClient component.
        /// </summary>
        [Description("Raised for loggable entries originating in the OPC-UA client engine and the EasyAEClient component.")]
        [DispId(1001)]
        void LogEntry([NotNull] object sender0, [NotNull] BaseLib.Instrumentation.LogEntryEventArgs eventArgs);

        #endregion
    }
}
