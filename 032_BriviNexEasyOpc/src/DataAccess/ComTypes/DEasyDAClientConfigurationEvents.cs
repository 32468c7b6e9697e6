using System;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Instrumentation;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Composition.ComTypes;

namespace BriviNex.EasyOpc.DataAccess.ComTypes
{
    /// <summary>
    /// Allows static configuration of the <see cref="EasyDAClient" /> object.
    /// </summary>
    [ComVisible(true)]
    [Guid("DE3C7FD8-98F1-4CAB-A246-F629F3759A92")]
    [Description("Allows static configuration of the EasyDAClient object.")]
    [VBScriptCompatible(false)]
    [InterfaceKind(ComInterfaceKind.Events)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.Interoperability", "CX1404:ComVisibleInterfaceNaming")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyDAClient")]
    [ContractClass(typeof(DEasyDAClientConfigurationEventsContract))]
    public interface DEasyDAClientConfigurationEvents
    {
        /// <summary>
        /// Raised for loggable entries originating in the OPC-UA client engine and the EasyDAClient component.
        /// </summary>
        /// <remarks>
        /// WARNING: The method may be called on a thread different from the thread where component's methods are being called.
        /// </remarks>
        [DispId(1)]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "a", Justification = "Reviewed.")]
        [Description("Raised for loggable entries originating in the OPC-UA client engine and the EasyDAClient component.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyDAClient", Justification = "Reviewed.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_loggable", Justification = "Reviewed.")]
        void LogEntry([NotNull] object sender0, [NotNull] LogEntryEventArgs eventArgs);
    }
}
