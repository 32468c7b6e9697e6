using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Allows static configuration of the <see cref="EasyDAClient"/> object.
    /// </summary>
    [ComVisible(true)]
    [ContractClass(typeof(DEasyDAClientConfigurationEventsContract))]
    [Guid("DE3C7FD8-98F1-4CAB-A246-F629F3759A92")]
    [InterfaceKind(ComInterfaceKind.IDispatch)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Description("Allows static configuration of the EasyDAClient object.")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyDAClient")]
    [SuppressMessage("BriviNex.Interoperability", "CX1404:ComVisibleInterfaceNaming")]
    [VBScriptCompatible(false)]
    public interface DEasyDAClientConfigurationEvents
    {
        /// <summary>
        /// Raised for loggable entries originating in the OPC-UA client engine and the <see cref="EasyDAClient"/> component.
        /// </summary>
        /// <param name="sender">The object that raised the event. Never <see langword="null"/>.</param>
        /// <param name="eventArgs">Arguments of the event. Never <see langword="null"/>.</param>
        [DispId(1)]
        [Description("Raised for loggable entries originating in the OPC-UA client engine and the EasyDAClient component.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyDAClient")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_loggable")]
        void LogEntry([NotNull] object sender, [NotNull] LogEntryEventArgs eventArgs);
    }
}
