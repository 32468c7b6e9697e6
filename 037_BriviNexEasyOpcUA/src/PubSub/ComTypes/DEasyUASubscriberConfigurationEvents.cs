namespace BriviNex.EasyOpc.UA.PubSub.ComTypes
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    using JetBrains.Annotations;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Instrumentation;

    /// <summary>
    /// Exposes static events of the <see cref="EasyUASubscriber"/> object.
    /// </summary>
    [ComVisible(true)]
    [InterfaceKind(ComInterfaceKind.SourceInterface)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("78AEB4F6-5242-429A-BCFD-09C055C06CFB")]
    [Description("Exposes static events of the EasyUASubscriber object.")]
    [VBScriptCompatible(false)]
    public interface DEasyUASubscriberConfigurationEvents
    {
        /// <summary>
        /// Raised for loggable entries originating in the OPC-UA subscriber engine and the
        /// <see cref="EasyUASubscriber"/> component.
        /// </summary>
        [DispId(1001)]
        [Description("Raised for loggable entries originating in the OPC-UA subscriber engine and the EasyUASubscriber component.")]
        void LogEntry([NotNull] object sender0, [NotNull] LogEntryEventArgs eventArgs);
    }
}
