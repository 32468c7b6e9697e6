using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Exposes static events of the <see cref="EasyUAClient"/> component.
    /// </summary>
    /// <remarks>
    /// The interface is the secondary source event interface for the <see cref="EasyUAClient"/> component.
    /// It is available to COM (Component Object Model) clients, but not to CLS (Common Language Specification) clients.
    /// </remarks>
    [Guid("06F4301F-D43B-414F-8E93-A8B96D64FA93")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Description("Exposes static events of the EasyUAClient object.")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.Interoperability", "CX1404:ComVisibleInterfaceNaming")]
    [InterfaceKind(ComInterfaceKind.Source)]
    [VBScriptCompatible(false)]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_EasyUAClient")]
    [ContractClass(typeof(DEasyUAClientConfigurationEventsContract))]
    public interface DEasyUAClientConfigurationEvents
    {
        /// <summary>
        /// Raised for loggable entries originating in the OPC-UA client engine and the EasyUAClient component.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_loggable")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_EasyUAClient")]
        [Description("Raised for loggable entries originating in the OPC-UA client engine and the EasyUAClient component.")]
        [DispId(1)]
        void LogEntry([NotNull] object sender, [NotNull] LogEntryEventArgs eventArgs);
    }
}
