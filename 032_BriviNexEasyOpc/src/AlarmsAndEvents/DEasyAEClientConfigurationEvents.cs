using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Allows static configuration of the <see cref="EasyAEClient"/> object.
    /// </summary>
    [ComVisible(true)]
    [ContractClass(typeof(DEasyAEClientConfigurationEventsContract))]
    [Guid("997848ED-916C-4253-903B-0BB63AC9995A")]
    [InterfaceKind(ComInterfaceKind.IDispatch)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Description("Allows static configuration of the EasyAEClient object.")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyAEClient")]
    [SuppressMessage("BriviNex.Interoperability", "CX1404:ComVisibleInterfaceNaming")]
    [VBScriptCompatible(false)]
    public interface DEasyAEClientConfigurationEvents
    {
        /// <summary>
        /// Raised for loggable entries originating in the OPC-UA client engine and the <see cref="EasyAEClient"/> component.
        /// </summary>
        /// <param name="sender">The object that raised the event. Never <see langword="null"/>.</param>
        /// <param name="eventArgs">Arguments of the event. Never <see langword="null"/>.</param>
        [DispId(1)]
        [Description("Raised for loggable entries originating in the OPC-UA client engine and the EasyAEClient component.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyAEClient")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_loggable")]
        void LogEntry([NotNull] object sender, [NotNull] LogEntryEventArgs eventArgs);
    }
}
