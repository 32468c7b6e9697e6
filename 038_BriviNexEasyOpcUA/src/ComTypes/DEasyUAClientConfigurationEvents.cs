using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Instrumentation;
using ComDescription = System.ComponentModel.DescriptionAttribute;

namespace BriviNex.EasyOpc.UA.ComTypes
{
    #region COM-registered Interface(s)

    // BriviNex.EasyOpc.UA.DEasyUAClientConfigurationEvents interface.

    /// <summary>
    /// Event interface for EasyUAClient component.
    /// </summary>
    /// <seealso cref="EasyUAClient"/>
    [ComVisible(true)]
    [ContractClass(typeof(DEasyUAClientConfigurationEventsContract))]
    [ComDescription("Exposes static events of the EasyUAClient object.")]
    [Guid("06F4301F-D43B-414F-8E93-A8B96D64FA93")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.Interoperability", "CX1404:ComVisibleInterfaceNaming")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyUAClient")]
    [InterfaceKind(ComInterfaceKind.Outgoing)]
    [VBScriptCompatible(false)]
    public interface DEasyUAClientConfigurationEvents
    {
        /// <summary>Raised for loggable entries originating in the OPC-UA client engine and the EasyUAClient component.</summary>
        /// <param name="sender0">A reference to the event source.</param>
        /// <param name="eventArgs">A <see cref="LogEntryEventArgs"/> object that contains all the related event data.</param>
        [DispId(1)]
        [ComDescription(
             "Raised for loggable entries originating in the OPC-UA client engine and the EasyUAClient component.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_loggable")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "a")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyUAClient")]
        void LogEntry([NotNull] object sender0, [NotNull] LogEntryEventArgs eventArgs);
    }

    // BriviNex.EasyOpc.UA.DEasyUAClientConfigurationEvents interface. End.

    #endregion
}
